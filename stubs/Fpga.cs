// Stand-in for LabVIEW NXG, the host program that loads the plug-in: the FPGA side of the NXG SDK
// (FPGA kinds and symbols, target info, Xilinx options, CLIP definitions, name-control services).
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Xml.XPath;
using NationalInstruments.Core;
using NationalInstruments.DataTypes;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Fpga.CommonModel;
using NationalInstruments.Fpga.Compiler;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel.Envoys;

namespace NationalInstruments.Fpga.SystemModel
{
    public class FpgaTargetKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.FpgaTarget", FpgaNamespace.Name);
    }

    public class ClipSocketKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.ClipSocket", FpgaNamespace.Name);
    }

    public class SocketedClipKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.SocketedClip", FpgaNamespace.Name);
    }

    public class ClipIOKind : ProcessKind
    {
        public static readonly KindName Name = KindName.Get("Process.ClipIO", FpgaNamespace.Name);
    }

    internal static class FpgaNamespace
    {
        public const string Name = "http://www.ni.com/Fpga/SystemModel";

        public static DynamicPropertySymbol<T> Symbol<T>(string name) => DynamicPropertySymbol.CreateBuilder<T>(name, Name).ToSymbol();
    }

    public static class FpgaResourceSymbols
    {
        public static readonly DynamicPropertySymbol<ITargetInfo> FpgaTargetInfo = FpgaNamespace.Symbol<ITargetInfo>("Process.FpgaTargetInfo");

        /// <summary>The CLIP that a socket holds.</summary>
        public static readonly DynamicPropertySymbol<ISystemModelContent> ClipReference = FpgaNamespace.Symbol<ISystemModelContent>("Process.ClipReference");

        /// <summary>The clock of the target that each clock of a CLIP maps to; null where none is mapped yet.</summary>
        public static readonly DynamicPropertySymbol<ImmutableDictionary<string, IProcess>> ClipVhdlMappings = FpgaNamespace.Symbol<ImmutableDictionary<string, IProcess>>("Process.ClipVhdlMappings");

        public static readonly DynamicPropertySymbol<TargetXilinxCompileOptions> XilinxCompileOptions = FpgaNamespace.Symbol<TargetXilinxCompileOptions>("Process.XilinxCompileOptions");
    }

    public static class FpgaSystemDesignerConstants
    {
        /// <summary>The host's FPGA target resources folder: here, the folder beside the program.</summary>
        public static readonly string FpgaTargetResourcesDirectory = Path.Combine(AppContext.BaseDirectory, "FpgaTargetResources");
    }

    public interface IFpgaHighLevelHelper
    {
        /// <summary>Creates the catalog item, its root device and the FPGA target the XML describes; returns the target.</summary>
        IProcess BuildFpgaDevice(XPathNavigator xml, string localName, string aliasName, string modelName, KindName deviceKind, KindName targetKind, IEnumerable<Tuple<string, KindInfo>> socketKinds);

        /// <summary>Creates the FPGA target the XML describes under the parent; returns it.</summary>
        IProcess BuildFpgaChildProcess(XPathNavigator xml, IProcess parent, string aliasName, string modelName, KindName targetKind, IEnumerable<Tuple<string, KindInfo>> socketKinds);

        /// <summary>Creates the catalog item of a CLIP from its IP-XACT file.</summary>
        IProcess BuildRootClip(Stream ipxact, string catalogName, string aliasName, KindName clipKind);
    }

    /// <summary>Gives a CLIP's definition to the FPGA compiler.</summary>
    public interface IClipDefinitionService
    {
        NationalInstruments.Fpga.Dfir.SocketedClipDefinition GetClipDefinition(IProcess socketProcess, IProcess clipProcess, IProcess targetProcess);
    }

    /// <summary>Names the resources of FPGA content.</summary>
    public interface IFpgaContentNameControlService
    {
        string GetResourceName(string udrClass, IEnumerable<NIType> interfaces, ShapeInfo shape, NIType elementType);

        QualifiedName GetResourceDependencyTarget(string resourceName);
    }

    /// <summary>A name-control service bound to one piece of content, whose resource name is its alias.</summary>
    public abstract class FpgaContentNameControlService : IFpgaContentNameControlService, IEnvoyService
    {
        public IProcess Content { get; private set; }

        public string CurrentResourceName { get; private set; }

        void IEnvoyService.Attach(IProcess content)
        {
            Content = content;
            CurrentResourceName = content.AliasName;
        }

        public virtual string GetResourceName(string udrClass, IEnumerable<NIType> interfaces, ShapeInfo shape, NIType elementType) => GetResourceNameImpl(udrClass);

        protected string GetResourceNameImpl(string udrClass) => CurrentResourceName;

        /// <summary>The resource depends on the FPGA target that holds it: [target alias, content alias].</summary>
        public virtual QualifiedName GetResourceDependencyTarget(string resourceName)
        {
            foreach (var ancestor in Content.SelfAndAncestorProcesses)
            {
                if (ancestor.Kind is FpgaTargetKind)
                {
                    return new QualifiedName(new[] { ancestor.AliasName, Content.AliasName });
                }
            }
            return QualifiedName.Empty;
        }
    }

    public class FpgaContentNameControlBoundPortIoService : FpgaContentNameControlService
    {
    }

    public class FpgaContentNameControlBoundProcessServiceClock : FpgaContentNameControlService
    {
    }
}

namespace NationalInstruments.Fpga.CommonModel
{
    /// <summary>What the FPGA compiler knows of a target.</summary>
    public interface ITargetInfo
    {
        string TargetClass { get; }

        string DeviceInfo { get; }
    }

    public sealed record TargetInfo(string TargetClass, string DeviceInfo) : ITargetInfo;
}

namespace NationalInstruments.Fpga.Compiler
{
    using NationalInstruments.Fpga.SystemModel;

    public enum XilinxImplementationStrategy
    {
        Default,
        PerformanceExploreStrategy,
    }

    public sealed record TargetXilinxCompileOptions(string DeviceInfo, XilinxImplementationStrategy Strategy);

    public static class XilinxCompileOptionsUtilities
    {
        public static void SetXilinxCompileOptions(IFpgaHighLevelHelper helper, IProcess fpgaProcess, TargetXilinxCompileOptions options)
        {
            fpgaProcess.SetValue(FpgaResourceSymbols.XilinxCompileOptions, options);
        }
    }
}

namespace NationalInstruments.Fpga.Platform
{
    /// <summary>The Vivado toolchain the host compiles with.</summary>
    public sealed class VivadoToolchainServiceProvider
    {
        public static readonly VivadoToolchainServiceProvider Service = new VivadoToolchainServiceProvider();

        /// <summary>The folder of the embedded target resources built for this Vivado version.</summary>
        public string ManifestResourceVivadoFolderName => "Vivado2021_1";
    }
}

namespace NationalInstruments.DataTypes
{
    public sealed class NIType
    {
    }

    public sealed class ShapeInfo
    {
    }
}

namespace NationalInstruments.SystemModel.Envoys
{
    using NationalInstruments.SourceModel;

    /// <summary>A service that the host creates for one piece of content.</summary>
    public interface IEnvoyService
    {
        void Attach(IProcess content);
    }

    public static class EnvoyServiceExtensions
    {
        /// <summary>Registers a <typeparamref name="TImpl"/> for each content of <typeparamref name="TKind"/> under an ancestor of <typeparamref name="TParentKind"/>.</summary>
        public static void RegisterEnvoyServiceForDoubleDispatch<TService, TKind, TParentKind, TImpl>(this IProcessServiceBuilderHelper helper)
            where TImpl : TService, new()
        {
            helper.RegisterService(typeof(TService), typeof(TKind), typeof(TParentKind), content =>
            {
                var service = new TImpl();
                (service as IEnvoyService)?.Attach(content);
                return service;
            });
        }
    }
}
