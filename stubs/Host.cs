// Stand-in for LabVIEW NXG, the host program that loads the plug-in. The host's side of every job lives
// here as plain working code: composing the plug-in through MEF (leaving out parts whose feature toggle is
// off), the palette, the catalog, the service registry, systems, semantic analysis, the configuration
// pane, discovery, model swap and FPGA compiling. It grants no licence: licensing stays LabVIEW NXG's.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Linq;
using NationalInstruments.CommonModel;
using NationalInstruments.Compiler;
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Fpga.Dfir;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Composition
{
    /// <summary>An entry of the palette.</summary>
    public sealed record PaletteEntry(string Category, string CatalogItemName, string DisplayName, string ShortName, double Weight);

    /// <summary>A warning that semantic analysis found.</summary>
    public sealed record Warning(IProcess Process, string Text);

    /// <summary>What discovery did with a resource: the content it created or associated, and how.</summary>
    public sealed record DiscoveredContent(IDiscoveryResource Resource, ISystemModelContent Content, string How);

    /// <summary>A command of a shown configuration pane with the parameter its can-execute filled.</summary>
    public sealed record PaneCommand(ICommandEx Group, ICommandEx Command, ICommandParameter Parameter);

    /// <summary>The host: the composed plug-in and what LabVIEW NXG does with it.</summary>
    public sealed class PluginHost : ICompositionHost
    {
        private readonly CompositionContainer _container;
        private readonly Queue<Action> _queued = new Queue<Action>();
        private Catalog _catalog;
        private FpgaCompiler _compiler;

        /// <summary>Composes the plug-in assembly, leaving out the parts whose required feature toggle is not enabled.</summary>
        public PluginHost(Assembly plugin, IEnumerable<string> enabledToggles)
        {
            Plugin = plugin;
            var toggles = new HashSet<string>(enabledToggles);
            var parts = new FilteredCatalog(new AssemblyCatalog(plugin), part =>
                !part.Metadata.TryGetValue("RequiredFeatureToggle", out var toggle) || toggles.Contains((string)toggle));
            _container = new CompositionContainer(parts);

            var kindNamespaces = GetExportedValues<KindInfo>().Select(k => k.KindName.NamespaceName).ToHashSet();
            foreach (var builder in _container.GetExports<IProcessServiceBuilder, IDictionary<string, object>>()
                .Where(b => kindNamespaces.Contains((string)b.Metadata["NamespaceName"])))
            {
                builder.Value.Build(Services);
            }
        }

        public Assembly Plugin { get; }

        public ServiceRegistry Services { get; } = new ServiceRegistry();

        public Catalog Catalog => _catalog ??= new Catalog(this, GetExportedValues<ICatalogItemExport>());

        public FpgaCompiler Compiler => _compiler ??= new FpgaCompiler(this);

        public IEnumerable<T> GetExportedValues<T>() => _container.GetExportedValues<T>();

        public void BeginInvoke(Action action, string name) => _queued.Enqueue(action);

        /// <summary>Runs what was queued with BeginInvoke.</summary>
        public void RunQueued()
        {
            while (_queued.Count > 0)
            {
                _queued.Dequeue()();
            }
        }

        /// <summary>The palette: every display info export and every catalog item with palette metadata, names from the plug-in's LocalizedStrings.</summary>
        public IEnumerable<PaletteEntry> Palette()
        {
            var resourceName = Plugin.GetManifestResourceNames().Single(n => n.EndsWith(".LocalizedStrings.resources", StringComparison.Ordinal));
            var strings = new ResourceManager(resourceName.Substring(0, resourceName.Length - ".resources".Length), Plugin);
            string Text(string key) => key == null ? string.Empty : strings.GetString(key);
            string Category(Type type) => ((PaletteCategory)Activator.CreateInstance(type)).DisplayName;
            string ItemName(Type type) => ((XName)type.GetField("Name").GetValue(null)).LocalName;

            foreach (var info in GetExportedValues<DisplayInfoExport>())
            {
                var a = info.GetType().GetCustomAttribute<ExportDisplayInfoAttribute>();
                yield return new PaletteEntry(Category(info.CategoryType), ItemName(a.CatalogItemType), Text(a.DisplayNameResourceKey), Text(a.ShortNameResourceKey), a.Weight);
            }
            foreach (var item in GetExportedValues<ICatalogItemExport>())
            {
                var a = item.GetType().GetCustomAttribute<WithPaletteDisplayInfoMetadataAttribute>();
                if (a != null)
                {
                    yield return new PaletteEntry(Category(a.ParentCategory), ItemName(item.GetType()), Text(a.DisplayNameResourceKey), Text(a.ShortNameResourceKey), a.Weight);
                }
            }
        }

        /// <summary>The feature toggles the plug-in exposes.</summary>
        public IEnumerable<ExposeFeatureToggleAttribute> FeatureToggles() => GetExportedValues<FeatureTogglesProvider>().SelectMany(p => p.GetType().GetCustomAttributes<ExposeFeatureToggleAttribute>());

        public SystemRoot CreateSystem() => new SystemRoot(this);

        /// <summary>Puts an instance of the catalog item in a new system.</summary>
        public IProcess Instantiate(string catalogItemLocalName)
        {
            var system = CreateSystem();
            var name = Catalog.Items.Single(i => i.Name.LocalName == catalogItemLocalName).Name;
            return system.Facade.Instantiate(name, system);
        }

        /// <summary>Runs the mutations of the namespace's exported schema that are newer than the file's version.</summary>
        public IDictionary<string, Version> Migrate(ref XElement root, string namespaceName, Version fileVersion)
        {
            return GetExportedValues<NamespaceSchema>().Single(s => s.NamespaceName == namespaceName).MutateForward(ref root, fileVersion);
        }

        /// <summary>Runs the error detectors registered for each process's kind and its base kinds over the system.</summary>
        public List<Warning> AnalyzeSemantics(IProcess system)
        {
            var reporter = new ErrorReporter(this);
            foreach (var process in system.SelfAndDescendantProcesses)
            {
                foreach (var detector in Services.Query<ErrorDetector>(process))
                {
                    detector.Check(process, reporter);
                }
            }
            return reporter.Warnings;
        }

        /// <summary>The configuration pane of the process, with the selected content; each command's can-execute has filled its parameter.</summary>
        public List<PaneCommand> ShowConfigurationPane(IProcess process, ISystemModelContent selected)
        {
            var pane = new ConfigurationPane();
            foreach (var service in Services.Query<CommandContentService>(process))
            {
                service.CreateConfigurationPaneCommandContent(pane, process);
            }
            var selection = new IViewModel[] { new SystemDocumentItem(selected) };
            var commands = new List<PaneCommand>();
            foreach (var (group, items) in pane.Groups)
            {
                foreach (var (command, _) in items)
                {
                    ICommandParameter parameter = (command as ShellRelayCommand)?.UIType == "choice" ? new ChoiceCommandParameter() : new TextCommandParameter();
                    (command as ShellSelectionRelayCommand)?.CanExecute(parameter, selection, this, null);
                    commands.Add(new PaneCommand(group, command, parameter));
                }
            }
            return commands;
        }

        /// <summary>Chooses a value of a choice command of the pane and runs what it queues.</summary>
        public void Choose(PaneCommand command, object value, ISystemModelContent selected)
        {
            ((ChoiceCommandParameter)command.Parameter).Chosen = value;
            ((ShellSelectionRelayCommand)command.Command).Execute(command.Parameter, new IViewModel[] { new SystemDocumentItem(selected) }, this, null);
            RunQueued();
        }

        /// <summary>
        /// Replaces the device with an instance of the new catalog item, carries each clip socket's reference to the
        /// socket at the same position, then lets the new kind's model swap customization finish.
        /// </summary>
        public IProcess SwapModel(IProcess device, XName newItem)
        {
            var facade = device.FindSystemModelFacade();
            var newDevice = facade.Instantiate(newItem, device.Parent);
            var oldSockets = device.SelfAndDescendantProcesses.OfKind<ClipSocketKind>().ToList();
            foreach (var pair in oldSockets.Zip(newDevice.SelfAndDescendantProcesses.OfKind<ClipSocketKind>()))
            {
                if (pair.Key.TryGetValue(FpgaResourceSymbols.ClipReference, out var clip))
                {
                    pair.Value.SetValue(FpgaResourceSymbols.ClipReference, clip);
                }
            }
            facade.RemoveContent(device);
            Services.GetService<ModelSwapCustomizationService>(newDevice)?.PostModelSwap(newDevice, null);
            return newDevice;
        }

        /// <summary>
        /// Discovery: the system resource gets content from the catalog item whose hardware identifier is the system's
        /// model number; each device is offered to the ni-rio discovery creation services; what they create or
        /// associate takes effect when all are offered, and is then updated from its bag by its kind's change service.
        /// </summary>
        public List<DiscoveredContent> Discover(SystemRoot system, InMemorySystemApiBackEnd backEnd)
        {
            var helper = new DiscoveryCreationHelper();
            var model = backEnd.GetBagForResource(backEnd.SystemResource).GetPropertyOrDefault(AttributeTag.ModelNumber, 0);
            var systemItem = Catalog.Items.FirstOrDefault(i => (SysProperty)(i.Export.GetType().GetCustomAttribute<WithHardwareIdentifierMetadataAttribute>()?.HardwareIdentifier.ProductId ?? -1) == model);
            var found = new List<DiscoveredContent>();
            if (systemItem != null)
            {
                helper.Associated[backEnd.SystemResource] = system.Facade.Instantiate(systemItem.Name, system);
                found.Add(new DiscoveredContent(backEnd.SystemResource, helper.Associated[backEnd.SystemResource], "created from " + systemItem.Name.LocalName));
            }

            var services = _container.GetExports<IDiscoveryCreationService<ISystemApiBackEnd>, IDictionary<string, object>>()
                .Where(s => ((string[])s.Metadata["SupportedTags"]).Contains("ni-rio")).Select(s => s.Value).ToList();
            foreach (var resource in backEnd.DeviceResources)
            {
                foreach (var service in services)
                {
                    service.CreateContentForResource(backEnd, resource, helper);
                }
            }

            foreach (var (resource, content, decision) in helper.Pending)
            {
                ISystemModelContent target = content;
                var how = decision;
                if (target == null)
                {
                    var created = (Process)system.Facade.Instantiate(XName.Get(how), system);
                    created.Name = created.AliasName = resource.Name;
                    target = created;
                    how = "created from " + XName.Get(how).LocalName;
                }
                helper.Associated[resource] = target;
                found.Add(new DiscoveredContent(resource, target, how));
                foreach (var change in Services.Query<SystemApiResourceChangeService>((IProcess)target))
                {
                    change.UpdateContent(backEnd, target, backEnd.GetBagForResource(resource), helper);
                }
            }
            return found;
        }

        private sealed class DiscoveryCreationHelper : IDiscoveryCreationHelper, IDiscoveryModificationHelper
        {
            public Dictionary<IDiscoveryResource, ISystemModelContent> Associated { get; } = new Dictionary<IDiscoveryResource, ISystemModelContent>();

            public List<(IDiscoveryResource Resource, ISystemModelContent Content, string How)> Pending { get; } = new List<(IDiscoveryResource, ISystemModelContent, string)>();

            public ISystemModelContent GetAssociatedContentForResource(IDiscoveryResource resource) => Associated.TryGetValue(resource, out var content) ? content : null;

            public void AssociateResourceWithExistingContent(IDiscoveryResource resource, ISystemModelContent content, string associationName) => Pending.Add((resource, content, "associated as " + associationName));

            public void CreateContentForResource(IDiscoveryResource resource, XName catalogItemName, string name) => Pending.Add((resource, null, catalogItemName.ToString()));

            public void UpdateSymbolFromBag<T>(IReadOnlyPropertyBag bag, AttributeTag tag, DynamicPropertySymbol<T> symbol, ISystemModelContent content)
            {
                if (bag.TryGetProperty(tag, out var value))
                {
                    content.SetValue(symbol, (T)value.Value);
                }
            }
        }

        private sealed class ErrorReporter : IErrorReporter
        {
            private readonly PluginHost _host;

            public ErrorReporter(PluginHost host)
            {
                _host = host;
            }

            public List<Warning> Warnings { get; } = new List<Warning>();

            /// <summary>The text of the message is the description that the provider of its dictionary gives.</summary>
            public void SetWarningOnResource(IProcess process, MessageDescriptor message)
            {
                var provider = _host._container.GetExports<IStringResourceProvider, IDictionary<string, object>>()
                    .Single(p => (string)p.Metadata["ResourceDictionary"] == message.ResourceDictionaryName).Value;
                Warnings.Add(new Warning(process, provider.Descriptions.GetString(message.MessageKey)));
            }
        }
    }
}
