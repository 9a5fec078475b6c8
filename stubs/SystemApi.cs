// Stand-in for LabVIEW NXG, the host program that loads the plug-in: the system API (resources found on
// the machine and their property bags), discovery creation and the services that copy a resource's
// properties into content. The system API here is in memory: the host fills it from what it is told.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.SystemApi
{
    /// <summary>
    /// Keeps the system API in memory. InMemorySystemApiBackEnd maps each resource to a
    /// PropertyBag. The system resource starts with only its model number. Each added device gets
    /// bus type, vendor id and product id, and its name under both the driver item tag and the
    /// discovery address tag. Callers read bags through IReadOnlyPropertyBag. The extension methods
    /// turn a bag into a HardwareIdentifier, which is null unless bus, vendor and product are all
    /// present, or into a discovery address name. GetResourcesWhere copies its matches into a list,
    /// so devices added later do not change a result already returned.
    /// SystemApiResourceChangeService.UpdateContent only forwards to the abstract
    /// UpdateContentFromBag that a plug-in overrides.
    /// </summary>
    public enum AttributeTag
    {
        ModelNumber,
        DriverItemName0,
        BusType,
        VendorId,
        ProductId,
        DiscoveryAddressItemUniqueName,
    }

    /// <summary>A property value of the system API.</summary>
    public readonly struct SysProperty : IEquatable<SysProperty>
    {
        public SysProperty(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public static implicit operator SysProperty(int value) => new SysProperty(value);

        public static implicit operator SysProperty(string value) => new SysProperty(value);

        public static bool operator ==(SysProperty left, SysProperty right) => left.Equals(right);

        public static bool operator !=(SysProperty left, SysProperty right) => !left.Equals(right);

        public bool Equals(SysProperty other) => Equals(Value, other.Value);

        public override bool Equals(object obj) => obj is SysProperty other && Equals(other);

        public override int GetHashCode() => Value?.GetHashCode() ?? 0;

        public override string ToString() => Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    public interface IDiscoveryResource
    {
        string Name { get; }
    }

    public interface IReadOnlyPropertyBag
    {
        bool TryGetProperty(AttributeTag tag, out SysProperty value);
    }

    public class PropertyBag : IReadOnlyPropertyBag
    {
        private readonly Dictionary<AttributeTag, SysProperty> _properties = new Dictionary<AttributeTag, SysProperty>();

        public void SetProperty(AttributeTag tag, SysProperty value) => _properties[tag] = value;

        public bool TryGetProperty(AttributeTag tag, out SysProperty value) => _properties.TryGetValue(tag, out value);
    }

    public interface ISystemApiBackEnd
    {
        IDiscoveryResource SystemResource { get; }

        IReadOnlyPropertyBag GetBagForResource(IDiscoveryResource resource);

        /// <summary>The resources whose bag matches the predicate.</summary>
        IEnumerable<IDiscoveryResource> GetResourcesWhere(Func<IReadOnlyPropertyBag, bool> predicate);
    }

    /// <summary>The host's system API: the system and the devices, each with its property bag.</summary>
    public sealed class InMemorySystemApiBackEnd : ISystemApiBackEnd
    {
        private readonly Dictionary<IDiscoveryResource, PropertyBag> _bags = new Dictionary<IDiscoveryResource, PropertyBag>();

        public InMemorySystemApiBackEnd(int systemModelNumber)
        {
            SystemResource = new Resource("System");
            var bag = new PropertyBag();
            bag.SetProperty(AttributeTag.ModelNumber, systemModelNumber);
            _bags.Add(SystemResource, bag);
        }

        public IDiscoveryResource SystemResource { get; }

        public IEnumerable<IDiscoveryResource> DeviceResources => _bags.Keys.Where(r => r != SystemResource);

        /// <summary>Adds a NI device (bus 1, vendor 4243) found under the given name.</summary>
        public IDiscoveryResource AddDevice(string name, int productId)
        {
            var resource = new Resource(name);
            var bag = new PropertyBag();
            bag.SetProperty(AttributeTag.BusType, 1);
            bag.SetProperty(AttributeTag.VendorId, 4243);
            bag.SetProperty(AttributeTag.ProductId, productId);
            bag.SetProperty(AttributeTag.DriverItemName0, name);
            bag.SetProperty(AttributeTag.DiscoveryAddressItemUniqueName, name);
            _bags.Add(resource, bag);
            return resource;
        }

        public IReadOnlyPropertyBag GetBagForResource(IDiscoveryResource resource) => _bags[resource];

        public IEnumerable<IDiscoveryResource> GetResourcesWhere(Func<IReadOnlyPropertyBag, bool> predicate) => _bags.Where(b => predicate(b.Value)).Select(b => b.Key).ToList();

        private sealed record Resource(string Name) : IDiscoveryResource;
    }
}

namespace NationalInstruments.SystemApi.SystemManagement
{
    using NationalInstruments.SystemApi;
    using NationalInstruments.SystemManagement;

    public static class PropertyBagExtensions
    {
        public static SysProperty GetPropertyOrDefault(this IReadOnlyPropertyBag bag, AttributeTag tag, SysProperty defaultValue) => bag.TryGetProperty(tag, out var value) ? value : defaultValue;

        /// <summary>The hardware identifier in the bag, or null where it holds none.</summary>
        public static HardwareIdentifier GetHardwareIdentifier(this IReadOnlyPropertyBag bag)
        {
            if (bag.TryGetProperty(AttributeTag.BusType, out var bus) && bag.TryGetProperty(AttributeTag.VendorId, out var vendor) && bag.TryGetProperty(AttributeTag.ProductId, out var product))
            {
                return new HardwareIdentifier((int)bus.Value, (int)vendor.Value, (int)product.Value);
            }
            return null;
        }

        public static string GetDiscoveryAddressItemUniqueName(this IReadOnlyPropertyBag bag) => bag.GetPropertyOrDefault(AttributeTag.DiscoveryAddressItemUniqueName, (string)null).ToString();

        public static void RegisterSystemApiResourceChangeService<TKind>(this IProcessServiceBuilderHelper helper, SystemApiResourceChangeService service) where TKind : KindInfo
        {
            helper.RegisterService<SystemApiResourceChangeService, TKind>(service);
        }
    }

    /// <summary>Keeps content in step with the resource the system API found for it.</summary>
    public abstract class SystemApiResourceChangeService
    {
        public void UpdateContent(ISystemApiBackEnd backEnd, ISystemModelContent content, IReadOnlyPropertyBag bag, IDiscoveryModificationHelper helper) => UpdateContentFromBag(backEnd, content, bag, helper);

        protected abstract void UpdateContentFromBag(ISystemApiBackEnd backEnd, ISystemModelContent content, IReadOnlyPropertyBag bag, IDiscoveryModificationHelper helper);

        protected abstract void ApplyChangeToBag(ISystemApiBackEnd backEnd, ResourceChangeDescriptor changeDescriptor, PropertyBag bag, IResourceChangeHelper helper);

        protected abstract bool SupportsChangeModeForDeployment(ResourceChangeMode mode);
    }
}

namespace NationalInstruments.SystemManagement
{
    using NationalInstruments.SystemApi;

    public interface IDiscoveryCreationService<TBackEnd>
    {
        IEnumerable<string> SupportedTags { get; }

        void CreateContentForResource(TBackEnd backEnd, IDiscoveryResource resource, IDiscoveryCreationHelper helper);
    }

    public interface IDiscoveryCreationHelper
    {
        ISystemModelContent GetAssociatedContentForResource(IDiscoveryResource resource);

        void AssociateResourceWithExistingContent(IDiscoveryResource resource, ISystemModelContent content, string associationName);

        void CreateContentForResource(IDiscoveryResource resource, XName catalogItemName, string name);
    }

    public interface IDiscoveryModificationHelper
    {
        void UpdateSymbolFromBag<T>(IReadOnlyPropertyBag bag, AttributeTag tag, DynamicPropertySymbol<T> symbol, ISystemModelContent content);
    }

    public interface IResourceChangeHelper
    {
    }

    public sealed class ResourceChangeDescriptor
    {
    }

    public enum ResourceChangeMode
    {
        Deployment,
    }

    /// <summary>A system found on the network.</summary>
    public interface IRemoteSystem
    {
        string DeviceClass { get; }

        string OperatingSystemArchitecture { get; }
    }

    /// <summary>Tells which remote systems a plug-in supports.</summary>
    public interface IRemoteSystemFilter
    {
        bool SupportsSystem(IRemoteSystem system);
    }

    public sealed record RemoteSystem(string DeviceClass, string OperatingSystemArchitecture) : IRemoteSystem;
}
