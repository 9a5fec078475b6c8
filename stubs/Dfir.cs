// Stand-in for LabVIEW NXG, the host program that loads the plug-in: the DFIR side of the FPGA compiler
// (frames, compilation results, registered DFIR builders and CLIP definitions).
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using NationalInstruments.Composition;
using NationalInstruments.Dfir;
using NationalInstruments.Fpga.CommonModel;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel.DfirBuilder;

namespace NationalInstruments.Dfir
{
    /// <summary>What a DFIR builder builds into.</summary>
    public sealed class Frame
    {
        public Diagram Diagram { get; } = new Diagram();
    }

    public sealed class Diagram
    {
        public List<object> Nodes { get; } = new List<object>();
    }
}

namespace NationalInstruments.SystemModel.DfirBuilder
{
    public interface IProcessDfirBuilder
    {
        void Build(IProcess process, IProcess target, Frame destination);
    }

    public interface IDfirBuilderRegistrantHelper
    {
        void RegisterProcessDfirBuilder(KindName processKind, KindName targetKind, IProcessDfirBuilder builder);
    }

    public interface IDfirBuilderRegistrant
    {
        void Register(IDfirBuilderRegistrantHelper helper);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DfirBuilderRegistrantAttribute : ExportAttribute
    {
        public DfirBuilderRegistrantAttribute(string namespaceName)
            : base(typeof(IDfirBuilderRegistrant))
        {
            NamespaceName = namespaceName;
        }

        public string NamespaceName { get; }
    }
}

namespace NationalInstruments.Fpga.Dfir
{
    /// <summary>Edits the results of compiling one FPGA target.</summary>
    public interface ICompilationResultsEditor
    {
        ITargetInfo TargetInfo { get; }

        IEnumerable<string> DramBanksInstantiated { get; }

        void AddClientFileDependency(string fileName, string contents);

        void AddClientFileDependency(string path);

        void AddClientConstraint(string constraint);
    }

    /// <summary>A node whose callback edits the compilation results.</summary>
    public sealed class CompilationResultsNode
    {
        private CompilationResultsNode(Action<ICompilationResultsEditor> edit)
        {
            Edit = edit;
        }

        public Action<ICompilationResultsEditor> Edit { get; }

        public static CompilationResultsNode Create(Diagram diagram, Action<ICompilationResultsEditor> edit)
        {
            var node = new CompilationResultsNode(edit);
            diagram.Nodes.Add(node);
            return node;
        }
    }

    /// <summary>A CLIP as the FPGA compiler sees it.</summary>
    public sealed record SocketedClipDefinition(IProcess Socket, IProcess Clip, IProcess ClipIO, string InstanceName, string IpXactPath);

    public static class DfirBuilder
    {
        public static class ClipInformationExtractionHelper
        {
            public static SocketedClipDefinition BuildClipDefinition(IProcess socket, IProcess clip, IProcess clipIO, string instanceName, string ipXactPath)
            {
                return new SocketedClipDefinition(socket, clip, clipIO, instanceName, ipXactPath);
            }
        }
    }

    /// <summary>The results of compiling an FPGA target: client files (name and contents, or a path) and constraints.</summary>
    public sealed class CompilationResults : ICompilationResultsEditor
    {
        internal CompilationResults(ITargetInfo targetInfo, IEnumerable<string> dramBanks)
        {
            TargetInfo = targetInfo;
            DramBanksInstantiated = dramBanks.ToList();
        }

        public ITargetInfo TargetInfo { get; }

        public IEnumerable<string> DramBanksInstantiated { get; }

        public List<KeyValuePair<string, string>> ClientFiles { get; } = new List<KeyValuePair<string, string>>();

        public List<string> ClientFilePaths { get; } = new List<string>();

        public List<string> Constraints { get; } = new List<string>();

        public void AddClientFileDependency(string fileName, string contents) => ClientFiles.Add(new KeyValuePair<string, string>(fileName, contents));

        public void AddClientFileDependency(string path) => ClientFilePaths.Add(path);

        public void AddClientConstraint(string constraint) => Constraints.Add(constraint);
    }

    /// <summary>The host's FPGA compiler: runs the registered DFIR builders over a target and gathers the CLIP definitions.</summary>
    public sealed class FpgaCompiler : IDfirBuilderRegistrantHelper
    {
        private readonly List<(KindInfo Process, KindInfo Target, IProcessDfirBuilder Builder)> _builders = new List<(KindInfo, KindInfo, IProcessDfirBuilder)>();
        private readonly PluginHost _host;

        internal FpgaCompiler(PluginHost host)
        {
            _host = host;
            foreach (var registrant in host.GetExportedValues<IDfirBuilderRegistrant>())
            {
                registrant.Register(this);
            }
        }

        public void RegisterProcessDfirBuilder(KindName processKind, KindName targetKind, IProcessDfirBuilder builder) => _builders.Add((KindInfo.Find(processKind), KindInfo.Find(targetKind), builder));

        /// <summary>Compiles the target; DRAM bank 0 is instantiated only when asked for.</summary>
        public CompilationResults Compile(IProcess target, bool instantiateDram)
        {
            var frame = new Frame();
            foreach (var process in target.SelfAndDescendantProcesses)
            {
                foreach (var registration in _builders.Where(b => process.Kind.IsKind(b.Process) && target.Kind.IsKind(b.Target)))
                {
                    registration.Builder.Build(process, target, frame);
                }
            }

            var results = new CompilationResults(target.GetValue(FpgaResourceSymbols.FpgaTargetInfo), instantiateDram ? new[] { "Bank0" } : Array.Empty<string>());
            foreach (var node in frame.Diagram.Nodes.OfType<CompilationResultsNode>())
            {
                node.Edit(results);
            }
            return results;
        }

        /// <summary>Asks the clip definition service of each CLIP in the target for the CLIP's definition.</summary>
        public IEnumerable<SocketedClipDefinition> GetClipDefinitions(IProcess target)
        {
            foreach (var clip in target.SelfAndDescendantProcesses.OfKind<SocketedClipKind>())
            {
                var socket = target.SelfAndDescendantProcesses.FirstOrDefault(p => p.TryGetValue(FpgaResourceSymbols.ClipReference, out var reference) && reference == clip);
                var service = _host.Services.GetService<IClipDefinitionService>(clip);
                if (service != null)
                {
                    yield return service.GetClipDefinition(socket, clip, target);
                }
            }
        }
    }
}
