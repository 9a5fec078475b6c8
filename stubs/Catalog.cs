// Stand-in for LabVIEW NXG, the host program that loads the plug-in: the catalog of items that the
// plug-in exports and the builder that the items build their process trees with.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NationalInstruments.Composition;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SystemModel;

namespace NationalInstruments.SourceModel
{
    /// <summary>Who may use a catalog item.</summary>
    public enum CatalogAccessModifier
    {
        Internal,
        Public,
    }

    /// <summary>An item of the catalog: it builds its process tree.</summary>
    public interface ICatalogItemExport
    {
        void Build(ICatalogItemBuilder builder);
    }

    /// <summary>An item of the catalog whose root is of kind <typeparamref name="TKind"/>.</summary>
    public interface ICatalogItemExport<TKind> : ICatalogItemExport
    {
    }

    /// <summary>Exports a catalog item; its static field Name is the item's name.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportItemToCatalogAttribute : ExportAttribute
    {
        public ExportItemToCatalogAttribute(Type itemType)
            : base(typeof(ICatalogItemExport))
        {
            ItemType = itemType;
        }

        public Type ItemType { get; }

        public CatalogAccessModifier AccessModifier { get; set; }
    }

    /// <summary>What catalog items build with.</summary>
    public interface ICatalogItemBuilder
    {
        CatalogItem CreateCatalogItem(string localName);

        IProcess CreateRootProcess(CatalogItem catalogItem, string aliasName, KindName kind);

        IProcess CreateSubprocess<TKind>(IProcess parent, string name) where TKind : KindInfo;

        void AddSubprocess(IProcess parent, IProcess subprocess);

        void SetValue<T>(IProcess process, DynamicPropertySymbol<T> symbol, T value);

        KindInfo GetKind<TKind>() where TKind : KindInfo;

        T GetHighLevelHelper<T>() where T : class;
    }

    /// <summary>A built catalog item: its name, the export it came from and its root process.</summary>
    public sealed class CatalogItem
    {
        internal CatalogItem(XName name)
        {
            Name = name;
        }

        public XName Name { get; }

        public ICatalogItemExport Export { get; internal set; }

        public Process Root { get; internal set; }

        public IEnumerable<IProcess> RootProcesses() => new IProcess[] { Root };
    }

    /// <summary>The catalog: every exported catalog item, built once, under the item's name.</summary>
    public sealed class Catalog
    {
        private readonly Dictionary<XName, CatalogItem> _items = new Dictionary<XName, CatalogItem>();

        internal Catalog(PluginHost host, IEnumerable<ICatalogItemExport> exports)
        {
            foreach (var export in exports)
            {
                var name = (XName)export.GetType().GetField("Name", BindingFlags.Public | BindingFlags.Static).GetValue(null);
                var builder = new CatalogItemBuilder(host, name);
                export.Build(builder);
                builder.Item.Export = export;
                _items.Add(name, builder.Item);
            }
        }

        public IEnumerable<CatalogItem> Items => _items.Values;

        public CatalogItem GetItem(XName name) => _items.TryGetValue(name, out var item) ? item : throw new KeyNotFoundException("No catalog item " + name);
    }

    /// <summary>The host's catalog item builder; its high-level helpers work on the same item.</summary>
    internal sealed class CatalogItemBuilder : ICatalogItemBuilder
    {
        private readonly XName _name;
        private readonly HighLevelHelpers _helpers;

        public CatalogItemBuilder(PluginHost host, XName name)
        {
            Host = host;
            _name = name;
            _helpers = new HighLevelHelpers(this);
        }

        public PluginHost Host { get; }

        public CatalogItem Item { get; private set; }

        public CatalogItem CreateCatalogItem(string localName)
        {
            Item = new CatalogItem(XName.Get(localName, _name.NamespaceName));
            return Item;
        }

        public IProcess CreateRootProcess(CatalogItem catalogItem, string aliasName, KindName kind)
        {
            catalogItem.Root = new Process(Host, KindInfo.Find(kind), catalogItem.Name.LocalName, aliasName) { CatalogItemName = _name };
            return catalogItem.Root;
        }

        public IProcess CreateProcess(IProcess parent, KindInfo kind, string name, string aliasName = null)
        {
            var process = new Process(Host, kind, name, aliasName);
            ((Process)parent)?.Add(process);
            return process;
        }

        public IProcess CreateSubprocess<TKind>(IProcess parent, string name) where TKind : KindInfo => CreateProcess(parent, GetKind<TKind>(), name);

        public void AddSubprocess(IProcess parent, IProcess subprocess) => ((Process)parent).Add(subprocess);

        public void SetValue<T>(IProcess process, DynamicPropertySymbol<T> symbol, T value) => process.SetValue(symbol, value);

        public KindInfo GetKind<TKind>() where TKind : KindInfo => KindInfo.Get<TKind>();

        public T GetHighLevelHelper<T>() where T : class => _helpers as T;
    }
}
