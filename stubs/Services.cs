// Stand-in for LabVIEW NXG, the host program that loads the plug-in: process service builders and the
// registry of the services they register for kinds, process factories, connectivity, error detectors
// and model swap customization.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.Compiler;
using NationalInstruments.SystemModel;

namespace NationalInstruments.SourceModel
{
    /// <summary>Registers services for kinds.</summary>
    public interface IProcessServiceBuilder
    {
        void Build(IProcessServiceBuilderHelper helper);
    }

    /// <summary>Exports a process service builder for the kinds of a namespace.</summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ProcessServiceBuilderAttribute : ExportAttribute
    {
        public ProcessServiceBuilderAttribute(string namespaceName)
            : base(typeof(IProcessServiceBuilder))
        {
            NamespaceName = namespaceName;
        }

        public string NamespaceName { get; }
    }

    public interface IProcessServiceBuilderHelper
    {
        void RegisterService<TService, TKind>(TService service) where TKind : KindInfo;

        KindInfo GetKind<TKind>() where TKind : KindInfo;

        /// <summary>Registers a service for content of <paramref name="kind"/> that has an ancestor of <paramref name="parentKind"/>, created for each content.</summary>
        void RegisterService(Type serviceType, Type kind, Type parentKind, Func<IProcess, object> create);
    }

    /// <summary>The services registered for kinds; a kind's services apply to the kinds derived from it.</summary>
    public sealed class ServiceRegistry : IProcessServiceBuilderHelper
    {
        private readonly List<(Type Service, Type Kind, Type ParentKind, Func<IProcess, object> Create)> _registrations = new List<(Type, Type, Type, Func<IProcess, object>)>();

        public void RegisterService<TService, TKind>(TService service) where TKind : KindInfo => RegisterService(typeof(TService), typeof(TKind), null, content => service);

        public void RegisterService(Type serviceType, Type kind, Type parentKind, Func<IProcess, object> create) => _registrations.Add((serviceType, kind, parentKind, create));

        public KindInfo GetKind<TKind>() where TKind : KindInfo => KindInfo.Get<TKind>();

        /// <summary>The services of type <typeparamref name="T"/> for the process, the most specific kind first.</summary>
        public IEnumerable<T> Query<T>(IProcess process) where T : class
        {
            return _registrations
                .Where(r => r.Service == typeof(T) && r.Kind.IsInstanceOfType(process.Kind)
                    && (r.ParentKind == null || process.SelfAndAncestorProcesses.Skip(1).Any(a => r.ParentKind.IsInstanceOfType(a.Kind))))
                .OrderByDescending(r => Depth(r.Kind))
                .Select(r => (T)r.Create(process))
                .ToList();
        }

        public T GetService<T>(IProcess process) where T : class => Query<T>(process).FirstOrDefault();

        private static int Depth(Type type) => type.BaseType == null ? 0 : 1 + Depth(type.BaseType);
    }

    /// <summary>Tells which processes are connected to a process.</summary>
    public interface IConnectivityService
    {
        IEnumerable<IProcess> GetConnectedNeighbors(IProcess content);
    }

    /// <summary>Checks a process during semantic analysis.</summary>
    public abstract class ErrorDetector
    {
        public void Check(IProcess process, IErrorReporter reporter) => CheckCore(process, reporter);

        protected abstract void CheckCore(IProcess process, IErrorReporter reporter);
    }

    /// <summary>Customizes what happens after a device's model is swapped.</summary>
    public abstract class ModelSwapCustomizationService
    {
        public virtual void PostModelSwap(IProcess newProcess, object memento)
        {
        }
    }

    /// <summary>Tells what a process can adopt.</summary>
    public interface IProcessFactoryService
    {
        IEnumerable<KindName> GetAdoptableKinds(IProcess process);

        IEnumerable<XName> AdoptableCatalogItems(IProcess process);
    }

    /// <summary>Filters what a process factory offers.</summary>
    public interface IProcessFactoryFilter
    {
    }

    /// <summary>The filter of the process factories of targets: they adopt software.</summary>
    public sealed class TargetFactorySoftwareFilter : IProcessFactoryFilter
    {
    }

    /// <summary>A process factory that adopts content of the given kinds.</summary>
    public sealed class ProcessFactoryService : IProcessFactoryService
    {
        private readonly List<KindInfo> _kinds;

        public ProcessFactoryService(IProcessFactoryFilter filter, IEnumerable<KindInfo> adoptableKinds)
            : this(Cardinality.NOrFewer, adoptableKinds)
        {
        }

        public ProcessFactoryService(Cardinality cardinality, IEnumerable<KindInfo> adoptableKinds)
        {
            _kinds = adoptableKinds.ToList();
        }

        public IEnumerable<KindName> GetAdoptableKinds(IProcess process) => _kinds.Select(k => k.KindName);

        /// <summary>The catalog items whose root is of an adoptable kind, by name.</summary>
        public IEnumerable<XName> AdoptableCatalogItems(IProcess process)
        {
            return process.FindCatalog().Items
                .Where(item => _kinds.Any(k => item.Root.Kind.IsKind(k)))
                .Select(item => item.Name)
                .OrderBy(name => name.LocalName, StringComparer.Ordinal);
        }
    }
}
