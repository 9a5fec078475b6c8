using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NationalInstruments.Core.IO;
using NationalInstruments.Dfir;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Fpga.Compiler;
using NationalInstruments.Fpga.Dfir;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemModel;
using NationalInstruments.SystemModel.DfirBuilder;
using NationalInstruments.Usrp.SystemModel.DfirBuilder;

namespace NationalInstruments.Usrp.SystemModel.DfirBuilder
{
    /// <summary>
    /// The USRP DFIR builder namespace schema.
    /// </summary>
    [ParsableNamespaceSchema(XmlNamespaceName, CurrentVersion)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public sealed class UsrpDfirBuilderNamespaceSchema : NamespaceSchema
    {
        /// <summary>
        /// The XML namespace name for this namespace.
        /// </summary>
        public const string XmlNamespaceName = "http://www.ni.com/SystemDesigner/Usrp/DfirBuilder";

        /// <summary>
        /// The current version of this namespace.
        /// </summary>
        public const string CurrentVersion = "4.5.0f0";

        /// <summary>
        /// The XML namespace for this namespace.
        /// </summary>
        public static readonly XNamespace XmlNamespace = XNamespace.Get(XmlNamespaceName);

        public UsrpDfirBuilderNamespaceSchema()
            : base(Assembly.GetExecutingAssembly())
        {
            // Files from 4.5.0d0 up to CurrentVersion count as compatible. Here the floor sits
            // below the current version, unlike the system model schema, where the two are equal.
            Version = CurrentVersion.Parse();
            OldestCompatibleVersion = "4.5.0d0".Parse();
        }

        /// <inheritdoc />
        public override string FeatureSetName
        {
            get
            {
                // Uses the system model schema's feature set name, so both namespaces report the
                // same feature set.
                return UsrpSystemModelNamespaceSchema.UsrpFeatureSetName;
            }
        }

        /// <inheritdoc />
        public override string NamespaceName
        {
            get
            {
                return XmlNamespaceName;
            }
        }
    }

    /// <summary>DFIR builder registrant class for native target USRP items.</summary>
    [DfirBuilderRegistrant(UsrpSystemModelNamespaceSchema.XmlNamespaceName)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class UsrpDfirBuilderRegistrant : IDfirBuilderRegistrant
    {
        /// <inheritdoc />
        public void Register(IDfirBuilderRegistrantHelper helper)
        {
            // One builder instance is handed over here. Any field it sets in Build is therefore
            // shared by every node built through this registration.
            helper.RegisterProcessDfirBuilder(
                UsrpEditCompilationResultsKind.Name,
                FpgaTargetKind.Name,
                new UsrpTargetCompilationResultsDfirBuilder());
        }
    }

    /// <summary>
    /// USRP Specific extension of a DFIR Builder targeting the CompilationResults node.
    /// </summary>
    internal class UsrpTargetCompilationResultsDfirBuilder : IProcessDfirBuilder
    {
        /// <summary>
        /// Build sets this and EditCompilationResults reads it, because that callback receives only
        /// the editor. Each Build overwrites it, so the callback sees the value from the latest
        /// Build on this instance.
        /// </summary>
        private bool _clipSocketPopulated;

        // This packages definition is used to carry information about the USRP framework's
        // native target to the VI called by the ConstantsGenerator.
        // kInsertBank0Mig - Boolean, "If true tells the LabVIEW VI called by ConstantsGenerator
        // to initialize the DRAM MIG, else the VI will initialize the QDRs"
        // kRadioSettingsBusAt40 - Boolean, "If true the countrol bus between HS/RIO
        // and LV will be at 40 MHz else it will be at 120 MHz."
        // kSfpClipPopulated - Boolean, "Indicates whether an junior transceiver is loaded to the Clip
        // and configured to perform data-path functions.
        // Used when compiling clock tree for SCT
        // and for generating port mapping constraints."
        private const string FpgaConstPackageTemplate = @"library ieee;
  use ieee.std_logic_1164.all;
  use ieee.numeric_std.all;

package PkgLvFpgaConst is
constant kInsertBank0Mig : boolean := {0};
constant kRadioSettingsBusAt40 : boolean := {1};
constant kSfpClipPopulated : boolean := {2};
end PkgLvFpgaConst;

package body PkgLvFpgaConst is

end PkgLvFpgaConst;
";

        /// <summary>
        /// Builder method that is invoked by the framework for
        /// each Edit Compilation Results node.
        /// </summary>
        /// <param name="process">The process that owns the node being built.</param>
        /// <param name="target">The process hosting the source of this build.</param>
        /// <param name="destination">The Frame to build.</param>
        public void Build(IProcess process, IProcess target, Frame destination)
        {
            // A CLIP process anywhere under the target, or the target itself, counts. With none,
            // kSfpClipPopulated is generated as False.
            var clipProcesses = target.SelfAndDescendantProcesses.OfKind<UsrpClipKind>();
            _clipSocketPopulated = clipProcesses.Any();
            CompilationResultsNode.Create(destination.Diagram, EditCompilationResults);
        }

        // Place piece parts on the fpga target build
        private void EditCompilationResults(ICompilationResultsEditor editor)
        {
            // This is an ordinal, case-insensitive match against exactly these two target class
            // strings. Any other target class leaves kRadioSettingsBusAt40 False.
            bool hasRepeat40 = editor.TargetInfo.TargetClass.Equals("USRP 294xR; 295xR 200 MSps", StringComparison.OrdinalIgnoreCase) ||
                               editor.TargetInfo.TargetClass.Equals("USRP 294xR; 295xR 120 MSps", StringComparison.OrdinalIgnoreCase);

            bool hasClip = _clipSocketPopulated;
            bool hasDram = editor.DramBanksInstantiated.Any();

            // Arguments must follow the placeholder order: {0} DRAM, {1} bus at 40, {2} CLIP.
            // Booleans format as True or False, and VHDL accepts either because its literals are
            // case-insensitive. For example, DRAM alone gives kInsertBank0Mig := True and the
            // other two False. Any literal brace added to the template must be doubled.
            string constants = string.Format(CultureInfo.InvariantCulture, FpgaConstPackageTemplate, hasDram, hasRepeat40, hasClip);
            // This file is added on every build, even when all three flags are False, so the
            // package always exists under the file name matching the package it declares.
            editor.AddClientFileDependency("PkgLvFpgaConst.vhd", constants);

            // Any instantiated DRAM bank enters this branch. The files come from the DRAM folder
            // under the current target class's resource path.
            if (hasDram)
            {
                /* A Bank 0 is required for dram over all RIO devices */
                /* Bank 0 DRAM specific constraints - Called Before the MGT Port Mapping constraints */
                string drambank0XdcSourcePath = LongPath.Combine(UsrpResourceUtilities.GetTargetResourceFilePath(editor.TargetInfo.TargetClass), UsrpResourceUtilities.DramFilesRelativePath, "UsrpRioDram.xdc");
                // The constraint's text is passed, not its path.
                editor.AddClientConstraint(LongPathFile.ReadAllText(drambank0XdcSourcePath));

                /* Bank 0 DRAM specific EDIF netlist - Called once per bank to be instantiated */
                string dramCtrlBank0EdifNetlist = LongPath.Combine(UsrpResourceUtilities.GetTargetResourceFilePath(editor.TargetInfo.TargetClass), UsrpResourceUtilities.DramFilesRelativePath, "DramBank0.edf");
                // Unlike the constraint above, the netlist is registered by its path.
                editor.AddClientFileDependency(dramCtrlBank0EdifNetlist);
            }
        }
    }
}
