// Stand-in for LabVIEW NXG, the host program that loads the plug-in: kinds, the process tree of the
// system model, symbol values, the system model facade with its transactions and owner changes.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NationalInstruments.Composition;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.SourceModel
{
    /// <summary>The name of a kind: a local name in an XML namespace.</summary>
    public sealed class KindName : IEquatable<KindName>
    {
        private KindName(XName name)
        {
            XName = name;
        }

        public XName XName { get; }

        public string LocalName => XName.LocalName;

        public string NamespaceName => XName.NamespaceName;

        public static KindName Get(string localName, string namespaceName) => new KindName(XName.Get(localName, namespaceName));

        public bool Equals(KindName other) => other != null && other.XName == XName;

        public override bool Equals(object obj) => Equals(obj as KindName);

        public override int GetHashCode() => XName.GetHashCode();

        public override string ToString() => XName.ToString();
    }

    /// <summary>
    /// A kind of content. Each kind class holds its <see cref="KindName"/> in a static field named Name;
    /// a kind is also every kind it derives from.
    /// </summary>
    public abstract class KindInfo
    {
        private static readonly Dictionary<Type, KindInfo> _kinds = new Dictionary<Type, KindInfo>();

        public KindName KindName => (KindName)GetType().GetField("Name", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).GetValue(null);

        public bool IsKind<T>() => this is T;

        public bool IsKind(KindInfo other) => other.GetType().IsInstanceOfType(this);

        public override string ToString() => KindName.LocalName.Replace("Process.", string.Empty);

        /// <summary>Gets the kind of the given kind class.</summary>
        public static KindInfo Get(Type kindType)
        {
            lock (_kinds)
            {
                if (!_kinds.TryGetValue(kindType, out var kind))
                {
                    kind = (KindInfo)Activator.CreateInstance(kindType);
                    _kinds.Add(kindType, kind);
                }
                return kind;
            }
        }

        public static KindInfo Get<T>() where T : KindInfo => Get(typeof(T));

        /// <summary>Finds the kind with the given name among the loaded kind classes.</summary>
        public static KindInfo Find(KindName name)
        {
            lock (_kinds)
            {
                var known = _kinds.Values.FirstOrDefault(k => k.KindName.Equals(name));
                if (known != null)
                {
                    return known;
                }
            }
            var type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == typeof(KindInfo).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(KindInfo).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(KindInfo).IsAssignableFrom(t) && !t.IsAbstract)
                .FirstOrDefault(t => Equals(t.GetField("Name", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)?.GetValue(null), name));
            return type == null ? throw new InvalidStateException("Unknown kind: " + name) : Get(type);
        }
    }

    /// <summary>The base of the kinds of processes.</summary>
    public abstract class ProcessKind : KindInfo
    {
    }

    /// <summary>Exports a kind to the host.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportKindAttribute : ExportAttribute
    {
        public ExportKindAttribute(Type kindType)
            : base(typeof(KindInfo))
        {
            KindType = kindType;
        }

        public Type KindType { get; }
    }

    /// <summary>Content of the system model.</summary>
    public interface ISystemModelContent
    {
        string Name { get; }

        string AliasName { get; }

        KindInfo Kind { get; }

        IEnumerable<ISystemModelContent> SelfAndDescendantContent { get; }

        IEnumerable<ISystemModelContent> SelfAndAncestorContent { get; }

        bool TryGetValue<T>(DynamicPropertySymbol<T> symbol, out T value);

        T GetValue<T>(DynamicPropertySymbol<T> symbol);

        void SetValue<T>(DynamicPropertySymbol<T> symbol, T value);
    }

    /// <summary>A process of the system model: a node of the tree.</summary>
    public interface IProcess : ISystemModelContent
    {
        IProcess Parent { get; }

        IEnumerable<IProcess> Subprocesses { get; }

        IEnumerable<IProcess> SelfAndDescendantProcesses { get; }

        IEnumerable<IProcess> SelfAndAncestorProcesses { get; }

        IProcessFactoryService ProcessFactory { get; }
    }

    /// <summary>The host's process.</summary>
    public class Process : IProcess
    {
        private readonly List<Process> _subprocesses = new List<Process>();
        private readonly Dictionary<DynamicPropertySymbol, object> _values = new Dictionary<DynamicPropertySymbol, object>();
        private Dictionary<DynamicPropertySymbol, object> _catalogValues = new Dictionary<DynamicPropertySymbol, object>();

        public Process(PluginHost host, KindInfo kind, string name, string aliasName = null)
        {
            Host = host;
            Kind = kind;
            Name = name;
            AliasName = aliasName ?? name;
        }

        public PluginHost Host { get; }

        public string Name { get; set; }

        public string AliasName { get; set; }

        public KindInfo Kind { get; }

        /// <summary>The catalog item this process was instantiated from, on the root of the instance.</summary>
        public XName CatalogItemName { get; internal set; }

        public IProcess Parent { get; private set; }

        public IEnumerable<IProcess> Subprocesses => _subprocesses;

        public IEnumerable<IProcess> SelfAndDescendantProcesses => new IProcess[] { this }.Concat(_subprocesses.SelectMany(p => p.SelfAndDescendantProcesses));

        public IEnumerable<IProcess> SelfAndAncestorProcesses
        {
            get
            {
                for (IProcess p = this; p != null; p = p.Parent)
                {
                    yield return p;
                }
            }
        }

        public IEnumerable<ISystemModelContent> SelfAndDescendantContent => SelfAndDescendantProcesses;

        public IEnumerable<ISystemModelContent> SelfAndAncestorContent => SelfAndAncestorProcesses;

        public IProcessFactoryService ProcessFactory => this.QueryService<IProcessFactoryService>().FirstOrDefault();

        /// <summary>The symbols this process holds a value for.</summary>
        public IEnumerable<KeyValuePair<DynamicPropertySymbol, object>> Values => _values;

        public bool TryGetValue<T>(DynamicPropertySymbol<T> symbol, out T value)
        {
            bool found = _values.TryGetValue(symbol, out var stored);
            value = found ? (T)stored : default;
            return found;
        }

        public T GetValue<T>(DynamicPropertySymbol<T> symbol) => TryGetValue(symbol, out T value) ? value : symbol.DefaultValue;

        public void SetValue<T>(DynamicPropertySymbol<T> symbol, T value) => _values[symbol] = value;

        /// <summary>Sets the symbol back to the value the catalog item gave it.</summary>
        public void ResetToCatalogValue(DynamicPropertySymbol symbol)
        {
            if (_catalogValues.TryGetValue(symbol, out var value))
            {
                _values[symbol] = value;
            }
            else
            {
                _values.Remove(symbol);
            }
        }

        public void Add(IProcess child)
        {
            var process = (Process)child;
            process.Parent = this;
            _subprocesses.Add(process);
        }

        public void Remove(IProcess child)
        {
            var process = (Process)child;
            _subprocesses.Remove(process);
            process.Parent = null;
        }

        /// <summary>Copies this tree, as instantiating a catalog item does.</summary>
        public Process Copy()
        {
            var copy = CreateCopy();
            foreach (var value in _values)
            {
                copy._values[value.Key] = value.Value;
            }
            copy._catalogValues = new Dictionary<DynamicPropertySymbol, object>(_values);
            foreach (var child in _subprocesses)
            {
                copy.Add(child.Copy());
            }
            return copy;
        }

        protected virtual Process CreateCopy() => new Process(Host, Kind, Name, AliasName) { CatalogItemName = CatalogItemName };

        public override string ToString() => Name;
    }

    /// <summary>The kind of the system, the top of the tree.</summary>
    public sealed class SystemKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.System", "http://www.ni.com/SystemModel");
    }

    /// <summary>The system: a tree container whose facade edits its content.</summary>
    public sealed class SystemRoot : Process, ITree
    {
        public SystemRoot(PluginHost host)
            : base(host, KindInfo.Get<SystemKind>(), "System")
        {
            Facade = new SystemModelFacade(host, this);
        }

        public SystemModelFacade Facade { get; }
    }

    /// <summary>A move of content into or out of a parent.</summary>
    public sealed class OwnerChange
    {
        public ISystemModelContent Target { get; set; }

        public ISystemModelContent OldOwner { get; set; }

        public ISystemModelContent NewOwner { get; set; }
    }

    /// <summary>Edits the content of one system, recording owner changes for the rules.</summary>
    public sealed class SystemModelFacade
    {
        private readonly PluginHost _host;
        private readonly List<OwnerChange> _changes = new List<OwnerChange>();

        public SystemModelFacade(PluginHost host, SystemRoot root)
        {
            _host = host;
            Root = root;
            TransactionManager = new TransactionManager(this);
        }

        public SystemRoot Root { get; }

        public TransactionManager TransactionManager { get; }

        /// <summary>Puts a copy of the catalog item under the parent.</summary>
        public IProcess Instantiate(XName catalogItemName, IProcess parent)
        {
            var instance = _host.Catalog.GetItem(catalogItemName).Root.Copy();
            ((Process)parent).Add(instance);
            _changes.Add(new OwnerChange { Target = instance, NewOwner = parent });
            return instance;
        }

        public void RemoveContent(ISystemModelContent content)
        {
            var process = (Process)content;
            var parent = process.Parent;
            ((Process)parent).Remove(process);
            _changes.Add(new OwnerChange { Target = process, OldOwner = parent });
        }

        public void ResetToCatalogValue(ISystemModelContent content, DynamicPropertySymbol symbol)
        {
            ((Process)content).ResetToCatalogValue(symbol);
        }

        /// <summary>Runs every exported rule over the owner changes recorded so far.</summary>
        public void RunRules()
        {
            var cache = new SystemModelOwnerChangeFilteredTransactionCache(_changes.ToList());
            _changes.Clear();
            foreach (var rule in _host.GetExportedValues<FilteredRule>())
            {
                rule.Execute(cache);
            }
        }
    }

    public sealed class TransactionManager
    {
        private readonly SystemModelFacade _facade;

        internal TransactionManager(SystemModelFacade facade)
        {
            _facade = facade;
        }

        public Transaction BeginTransaction(string name) => new Transaction(_facade);
    }

    /// <summary>A change of the model; committing it runs the rules.</summary>
    public sealed class Transaction : IDisposable
    {
        private readonly SystemModelFacade _facade;

        internal Transaction(SystemModelFacade facade)
        {
            _facade = facade;
        }

        public void Commit() => _facade.RunRules();

        public void Dispose()
        {
        }
    }

    /// <summary>Helpers that query the tree.</summary>
    public static class ProcessExtensions
    {
        public static bool IsKind<T>(this ISystemModelContent content) => content.Kind is T;

        public static IEnumerable<IProcess> OfKind<T>(this IEnumerable<IProcess> source) => source.Where(p => p.Kind is T);

        public static IEnumerable<ISystemModelContent> OfKind<T>(this IEnumerable<ISystemModelContent> source) => source.Where(p => p.Kind is T);

        /// <summary>The elements of the given kind, or of a kind derived from it.</summary>
        public static IEnumerable<T> OfKind<T>(this IEnumerable<IProcess> source, KindName kind)
        {
            var kindInfo = KindInfo.Find(kind);
            return source.Where(p => p.Kind.IsKind(kindInfo)).OfType<T>();
        }

        public static bool IsRooted(this IProcess process) => process.SelfAndAncestorProcesses.Last() is SystemRoot;

        public static SystemModelFacade FindSystemModelFacade(this ISystemModelContent content) => (((IProcess)content).SelfAndAncestorProcesses.Last() as SystemRoot)?.Facade;

        public static XName GetCatalogItemName(this IProcess process) => ((Process)process).CatalogItemName;

        public static Catalog FindCatalog(this IProcess process) => ((Process)process).Host.Catalog;

        /// <summary>The services registered for the kind of the process and its base kinds, most specific first.</summary>
        public static IEnumerable<T> QueryService<T>(this IProcess process) where T : class => ((Process)process).Host.Services.Query<T>(process);
    }
}

namespace NationalInstruments.SourceModel.Design
{
    using NationalInstruments.SourceModel;

    /// <summary>A rule that runs over the changes of a transaction.</summary>
    public abstract class FilteredRule
    {
        public abstract void Execute(IProvideFilteredTransactionCaches provider);
    }

    public interface IProvideFilteredTransactionCaches
    {
        T QueryFilter<T>() where T : class;
    }

    /// <summary>The owner changes of a transaction.</summary>
    public sealed class SystemModelOwnerChangeFilteredTransactionCache : IProvideFilteredTransactionCaches
    {
        internal SystemModelOwnerChangeFilteredTransactionCache(IReadOnlyList<OwnerChange> changes)
        {
            Changes = changes;
        }

        public IReadOnlyList<OwnerChange> Changes { get; }

        public T QueryFilter<T>() where T : class => this as T;
    }
}

namespace NationalInstruments.SourceModel.Persistence
{
    using NationalInstruments.SourceModel;

    public static class CatalogItemUtilities
    {
        public static XName GetCatalogItemName(ISystemModelContent content) => ((IProcess)content).GetCatalogItemName();
    }
}
