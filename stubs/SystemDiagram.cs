// Stand-in for LabVIEW NXG, the host program that loads the plug-in: the system diagram's palette and
// display infos, the system document's hardware content, group, icon and SCT services, context help,
// hardware driver packages and the string resources of messages.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Resources;
using NationalInstruments.Controls.Tables.Model;
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.SystemDiagram.Design
{
    /// <summary>A category of the palette.</summary>
    public abstract class PaletteCategory
    {
        public abstract string DisplayName { get; }

        public abstract string UniqueId { get; }
    }

    /// <summary>Display metadata of a catalog item, exported with <see cref="ExportDisplayInfoAttribute"/>.</summary>
    public abstract class DisplayInfoExport
    {
        public abstract Type CategoryType { get; }
    }

    public abstract class DisplayInfoExport<TCategory> : DisplayInfoExport
        where TCategory : PaletteCategory
    {
        public override Type CategoryType => typeof(TCategory);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportDisplayInfoAttribute : ExportAttribute
    {
        public ExportDisplayInfoAttribute(Type displayInfoType, Type catalogItemType)
            : base(typeof(DisplayInfoExport))
        {
            DisplayInfoType = displayInfoType;
            CatalogItemType = catalogItemType;
        }

        public Type DisplayInfoType { get; }

        public Type CatalogItemType { get; }

        public string DisplayNameResourceKey { get; set; }

        public string ShortNameResourceKey { get; set; }

        public string PaletteIconPath { get; set; }

        public string PartsViewIconPath { get; set; }

        public string IconViewIconPath { get; set; }

        public double Weight { get; set; }
    }

    /// <summary>Puts a catalog item on the palette.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithPaletteDisplayInfoMetadataAttribute : Attribute
    {
        public WithPaletteDisplayInfoMetadataAttribute(Type itemType, string displayNameResourceKey)
        {
            ItemType = itemType;
            DisplayNameResourceKey = displayNameResourceKey;
        }

        public Type ItemType { get; }

        public string DisplayNameResourceKey { get; }

        public string ShortNameResourceKey { get; set; }

        public string PaletteIconPath { get; set; }

        public string SmallIconPath { get; set; }

        public double Weight { get; set; }

        public Type ParentCategory { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class WithDiagramIconsMetadataAttribute : Attribute
    {
        public string PartsViewIconPath { get; set; }

        public string IconViewIconPath { get; set; }
    }

    /// <summary>Gives the icon of content in the system document.</summary>
    public interface ISystemDocumentIconService
    {
        Uri GetIconUri(ISystemModelContent content);
    }

    public static class ResourceHelpers
    {
        static ResourceHelpers()
        {
            if (!UriParser.IsKnownScheme("pack"))
            {
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
            }
        }

        /// <summary>The URI of a resource of the assembly that holds the type; a pack URI names its assembly already.</summary>
        public static Uri MakeResourceUri(Type type, string path)
        {
            return path.StartsWith("pack:", StringComparison.Ordinal)
                ? new Uri(path)
                : new Uri("pack://application:,,,/" + type.Assembly.GetName().Name + ";component/" + path.TrimStart('/'));
        }
    }

    /// <summary>A selected item of the system document.</summary>
    public interface IProvideSystemDocumentContent : IViewModel
    {
        ISystemModelContent SystemModelContent { get; }

        object SystemDocumentContent { get; }
    }

    public sealed record SystemDocumentItem(ISystemModelContent SystemModelContent) : IProvideSystemDocumentContent
    {
        public object SystemDocumentContent => SystemModelContent;
    }

    public static class SelectionExtensions
    {
        /// <summary>The system model content of the selection.</summary>
        public static IEnumerable<ISystemModelContent> FindSelectedDiscoveryContents(this IEnumerable<IViewModel> selection) => selection.OfType<IProvideSystemDocumentContent>().Select(v => v.SystemModelContent);
    }
}

namespace NationalInstruments.SystemDiagram.SourceModel
{
    /// <summary>How content shows as hardware in the system document.</summary>
    public interface ISystemHardwareContentService
    {
        bool ShowAlias { get; }

        float AliasFontSize { get; }

        float SubLabelFontSize { get; }

        float IconSize { get; }

        float ItemHeight { get; }

        float BottomSpacing { get; }

        bool ShowModelName { get; }

        SMThickness IconMargin { get; }
    }

    public class SystemHardwareContentService : ISystemHardwareContentService
    {
        public virtual bool ShowAlias => false;

        public virtual float AliasFontSize => 12;

        public virtual float SubLabelFontSize => 9;

        public virtual float IconSize => 24;

        public virtual float ItemHeight => 32;

        public virtual float BottomSpacing => 4;

        public virtual bool ShowModelName => false;

        public virtual SMThickness IconMargin => new SMThickness(4, 4, 4, 4);
    }

    /// <summary>Shows nothing: the content does not appear as hardware.</summary>
    public sealed class NullSystemHardwareContentService : SystemHardwareContentService
    {
        public static readonly NullSystemHardwareContentService Instance = new NullSystemHardwareContentService();

        public override float ItemHeight => 0;

        public override float IconSize => 0;
    }

    public sealed class SystemHardwareChassisContentService : SystemHardwareContentService
    {
    }

    public class SystemHardwareModuleContentService : SystemHardwareContentService
    {
    }

    public sealed class SystemHardwareModuleResourceContentService : SystemHardwareContentService
    {
    }

    /// <summary>The hardware group content shows in.</summary>
    public interface ISystemHardwareGroupService
    {
        string Group { get; }
    }

    public sealed class SystemHardwareGroupService : ISystemHardwareGroupService
    {
        public SystemHardwareGroupService(string group)
        {
            Group = group;
        }

        public string Group { get; }
    }

    public static class SystemHardwareConstants
    {
        public const string DefaultSystemHardwareGroup = "DefaultHardwareGroup";
    }

    /// <summary>A tree container of the system document.</summary>
    public interface ITree
    {
    }

    public static class KindUtilities
    {
        public static bool IsKind<T>(ISystemModelContent content) => content.Kind is T;
    }

    public sealed record PathElement(string Identifier, string DisplayName);

    /// <summary>The path of content from the top of the system.</summary>
    public sealed class PathData
    {
        public const string DefaultPathDataSeparator = "/";

        public PathData(IEnumerable<PathElement> elements, string separator)
        {
            Elements = elements.ToList();
            Separator = separator;
        }

        public IReadOnlyList<PathElement> Elements { get; }

        public string Separator { get; }

        public string DisplayName { get; set; }

        public override string ToString() => string.Join(Separator, Elements.Select(e => e.DisplayName));
    }

    public sealed class SystemDocumentSctDataSource
    {
    }

    /// <summary>The row of a target in the system clock table.</summary>
    public sealed class TargetSctRowContent : IRowContent
    {
        public TargetSctRowContent(ISystemModelContent content, SystemDocumentSctDataSource dataSource, PathData path)
        {
            Content = content;
            Path = path;
        }

        public ISystemModelContent Content { get; }

        public PathData Path { get; }

        public IEnumerable<IRowContent> Children => Enumerable.Empty<IRowContent>();
    }

    /// <summary>The rows content adds to the system clock table.</summary>
    public interface ISystemDocumentSctContentService
    {
        IList<IRowContent> CreateRowContents(ISystemModelContent content, SystemDocumentSctDataSource dataSource);

        PathData GetPathData(ISystemModelContent content);
    }

    public abstract class SystemDocumentSctContentService : ISystemDocumentSctContentService
    {
        protected SystemDocumentSctContentService(KindInfo kind)
        {
            Kind = kind;
        }

        public KindInfo Kind { get; }

        public abstract IList<IRowContent> CreateRowContents(ISystemModelContent content, SystemDocumentSctDataSource dataSource);

        public abstract PathData GetPathData(ISystemModelContent content);
    }

    public static class SystemDocumentSctContentUtilities
    {
        /// <summary>Processes get rows in the system clock table.</summary>
        public static bool ShouldCreateSctRowContentFor(ISystemModelContent content) => content is IProcess;

        public static PathElement GetPathElementWithIdentifier(ISystemModelContent content) => new PathElement(content.Name, content.AliasName);

        public static string GetDisplayNameForPath(ISystemModelContent content) => content.AliasName;
    }
}

namespace NationalInstruments.Controls.Tables.Model
{
    public interface IRowContent
    {
    }
}

namespace NationalInstruments.SystemModel.SourceModel
{
    /// <summary>Gives the help of content: a help id (from the domain and content) and a topic.</summary>
    public sealed class ContextHelpProcessService
    {
        private readonly Func<string, IProcess, string> _helpId;
        private readonly Func<IProcess, string> _topic;

        public ContextHelpProcessService(Func<string, IProcess, string> helpId, Func<IProcess, string> topic)
        {
            _helpId = helpId;
            _topic = topic;
        }

        public string GetHelpId(string domain, IProcess content) => _helpId(domain, content);

        public string GetTopic(IProcess content) => _topic(content);
    }

    public static class ContextHelpService
    {
        public static void RegisterContextHelpService<TKind>(IProcessServiceBuilderHelper helper, ContextHelpProcessService service) where TKind : KindInfo
        {
            helper.RegisterService<ContextHelpProcessService, TKind>(service);
        }

        /// <summary>Registers the help for content of <typeparamref name="TKind"/> that has an ancestor of <typeparamref name="TParentKind"/>.</summary>
        public static void RegisterContextHelpService<TKind, TParentKind>(IProcessServiceBuilderHelper helper, ContextHelpProcessService service) where TKind : KindInfo
        {
            helper.RegisterService(typeof(ContextHelpProcessService), typeof(TKind), typeof(TParentKind), content => service);
        }
    }
}

namespace NationalInstruments.SystemManagement
{
    public sealed class HardwareDriverPackageInfo
    {
        private HardwareDriverPackageInfo(string name, string displayName, string minimumRequiredVersion)
        {
            Name = name;
            DisplayName = displayName;
            MinimumRequiredVersion = minimumRequiredVersion;
        }

        public string Name { get; }

        public string DisplayName { get; }

        public string MinimumRequiredVersion { get; }

        public static Builder CreateBuilder(string name, string displayName) => new Builder(name, displayName);

        public sealed class Builder
        {
            private readonly string _name;
            private readonly string _displayName;
            private string _version;

            internal Builder(string name, string displayName)
            {
                _name = name;
                _displayName = displayName;
            }

            public Builder WithMinimumRequiredVersion(string version)
            {
                _version = version;
                return this;
            }

            public HardwareDriverPackageInfo Build() => new HardwareDriverPackageInfo(_name, _displayName, _version);
        }
    }

    /// <summary>The driver packages that hardware needs.</summary>
    public interface IHardwareDriverService
    {
        IEnumerable<HardwareDriverPackageInfo> RequiredPackages { get; }
    }

    public sealed class SimpleHardwareDriverService : IHardwareDriverService
    {
        public SimpleHardwareDriverService(IEnumerable<HardwareDriverPackageInfo> requiredPackages, IEnumerable<HardwareDriverPackageInfo> optionalPackages)
        {
            RequiredPackages = requiredPackages.ToList();
        }

        public IEnumerable<HardwareDriverPackageInfo> RequiredPackages { get; }
    }
}

namespace NationalInstruments.CommonModel
{
    /// <summary>The strings of a resource dictionary of messages.</summary>
    public interface IStringResourceProvider
    {
        ResourceManager Descriptions { get; }

        ResourceManager AttributeTitles { get; }

        Func<string, object, string> AttributeValuesTranslator { get; }
    }
}

namespace NationalInstruments.Compiler
{
    /// <summary>A message: a key in a resource dictionary.</summary>
    public sealed class MessageDescriptor
    {
        public MessageDescriptor(string resourceDictionaryName, string messageKey)
        {
            ResourceDictionaryName = resourceDictionaryName;
            MessageKey = messageKey;
        }

        public string ResourceDictionaryName { get; }

        public string MessageKey { get; }
    }

    public interface IErrorReporter
    {
        void SetWarningOnResource(IProcess process, MessageDescriptor message);
    }
}
