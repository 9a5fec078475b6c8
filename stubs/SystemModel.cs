// Stand-in for LabVIEW NXG, the host program that loads the plug-in: the system model's kinds, symbols,
// hardware identifiers, catalog metadata and the high-level helpers that catalog items build with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel;

namespace NationalInstruments.SystemModel
{
    public class DeviceKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.Device", SystemModelNamespace.Name);
    }

    public class AccessoryKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.Accessory", SystemModelNamespace.Name);
    }

    public class SlotKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.Slot", SystemModelNamespace.Name);
    }

    public class ClockKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.Clock", SystemModelNamespace.Name);
    }

    public class IOPortKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.IOPort", SystemModelNamespace.Name);
    }

    public class SoftwareKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.Software", SystemModelNamespace.Name);
    }

    public class ConnectorKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.Connector", SystemModelNamespace.Name);
    }

    public class NetworkInterfaceKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.NetworkInterface", SystemModelNamespace.Name);
    }

    internal static class SystemModelNamespace
    {
        public const string Name = "http://www.ni.com/SystemModel";

        public static readonly XNamespace XmlNamespace = Name;

        public static DynamicPropertySymbol<T> Symbol<T>(string name, T defaultValue = default, string namespaceName = Name)
        {
            return DynamicPropertySymbol.CreateBuilder<T>(name, namespaceName).WithDefaultValue(defaultValue).ToSymbol();
        }
    }

    /// <summary>How many of a thing there may be.</summary>
    public enum Cardinality
    {
        One,
        NOrFewer,
    }

    public static class Symbols
    {
        public static readonly DynamicPropertySymbol<string> DefaultAliasName = SystemModelNamespace.Symbol<string>("Process.DefaultAliasName");

        public static readonly DynamicPropertySymbol<string> ModelName = SystemModelNamespace.Symbol<string>("Process.ModelName");

        public static readonly DynamicPropertySymbol<Cardinality> TopLevelCardinality = SystemModelNamespace.Symbol("Process.TopLevelCardinality", Cardinality.One);
    }

    public static class NetworkConfigurationSymbols
    {
        public static readonly DynamicPropertySymbol<bool> SupportsConfiguration = SystemModelNamespace.Symbol<bool>("Process.SupportsConfiguration");
    }

    /// <summary>Identifies a piece of hardware: bus, vendor and product.</summary>
    public sealed class HardwareIdentifier
    {
        public HardwareIdentifier(int busType, int vendorId, int productId)
        {
            BusType = busType;
            VendorId = vendorId;
            ProductId = productId;
        }

        public int BusType { get; }

        public int VendorId { get; }

        public int ProductId { get; }

        public override string ToString() => $"{BusType}:{VendorId}:{ProductId}";
    }

    public sealed class HardwareIdentifierComparer : IEqualityComparer<HardwareIdentifier>
    {
        /// <summary>Compares the numbers: bus, vendor and product.</summary>
        public static readonly HardwareIdentifierComparer ByNumeric = new HardwareIdentifierComparer();

        public bool Equals(HardwareIdentifier x, HardwareIdentifier y) => x?.ToString() == y?.ToString();

        public int GetHashCode(HardwareIdentifier obj) => obj.ToString().GetHashCode();
    }

    /// <summary>The kind of the process that holds a catalog item's internals.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithInternalsMetadataAttribute : Attribute
    {
        public WithInternalsMetadataAttribute(Type internalsKind)
        {
            InternalsKind = internalsKind;
        }

        public Type InternalsKind { get; }
    }

    /// <summary>The hardware a catalog item stands for.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithHardwareIdentifierMetadataAttribute : Attribute
    {
        public WithHardwareIdentifierMetadataAttribute(int busType, int vendorId, int productId)
        {
            HardwareIdentifier = new HardwareIdentifier(busType, vendorId, productId);
        }

        public WithHardwareIdentifierMetadataAttribute(string vendorName, string modelName, int busType, int vendorId, int productId)
            : this(busType, vendorId, productId)
        {
            VendorName = vendorName;
            ModelName = modelName;
        }

        public HardwareIdentifier HardwareIdentifier { get; }

        public string VendorName { get; }

        public string ModelName { get; }
    }

    public enum ConnectorDirection
    {
        Incoming,
        Outgoing,
        Bidirectional,
    }

    public static class UsbConnectorCatalogItem
    {
        public static readonly XName Name = SystemModelNamespace.XmlNamespace + "UsbConnector";

        public const string DisplayName = "USB";
    }

    public interface IDeviceHighLevelHelper
    {
        /// <summary>Creates the catalog item and its root process.</summary>
        IProcess CreateRoot(KindName kind, string aliasName, string localName);
    }

    public interface IConnectorHighLevelHelper
    {
        IProcess AddConnector(IProcess parent, XName connectorCatalogItem, string name, ConnectorDirection direction);
    }

    public interface INetworkInterfaceHighLevelHelper
    {
        IProcess AddNetworkInterface(IProcess parent, string name, ConnectorDirection direction);
    }
}

namespace NationalInstruments.MetaDiagram.SourceModel
{
    /// <summary>The context help of a catalog item.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithContextHelpMetadataAttribute : Attribute
    {
        public WithContextHelpMetadataAttribute(string helpId, string topic)
        {
            HelpId = helpId;
            Topic = topic;
        }

        public string HelpId { get; }

        public string Topic { get; }
    }
}
