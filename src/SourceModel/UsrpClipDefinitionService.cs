/*
 * Builds the socketed CLIP definition for a clip process on a USRP target. It locates the clip's
 * IP-XACT file under the FPGA target resources for the target's family and passes it, with the
 * clip's first ClipIO subprocess and its parent's alias, to the DfirBuilder helper. A static
 * helper fills unmapped CLIP VHDL clock mappings with the device's RioClk40 clock.
 */
using System;
using System.Linq;
using NationalInstruments.Fpga.Dfir;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SourceModel.Services;
using NationalInstruments.Core;
using NationalInstruments.Core.IO;

namespace NationalInstruments.Restricted.Usrp.SystemModel
{
    class UsrpClipDefinitionService : IClipDefinitionService
    {
        /// <summary>
        /// Returns a SocketedClipDefinition representing the clip.
        /// </summary>
        public SocketedClipDefinition GetClipDefinition(IProcess socketProcess, IProcess clipProcess, IProcess targetProcess)
        {
            // A null clip yields null; targetProcess and the clip's parent must be non-null, and
            // First throws if no ClipIO subprocess exists.
            if (clipProcess == null)
                return null;

            var rootClipIo = clipProcess.Subprocesses.OfKind<ClipIOKind>().First();
            var clipName = clipProcess.Name;
            var ipXactName = clipName + LocalizationHelpers.NotLocalized("_IPXACT.xml");

            var USRPTargetName = targetProcess.Name;
            string USRPTarget;
            
            // Case-sensitive substring test, so any other name falls back to X310. Example: clip
            // "MyClip" on a target named "X410 A" resolves to
            // resources/USRP/X410/CLIP/MyClip/MyClip_IPXACT.xml.
            if (USRPTargetName.Contains("X410"))
            {
                USRPTarget = "X410";
            }
            else
            {
                USRPTarget = "X310";
            }

            var ipXactPath = LongPath.Combine(FpgaSystemDesignerConstants.FpgaTargetResourcesDirectory, "USRP", USRPTarget, "CLIP", clipName, ipXactName);
            return DfirBuilder.ClipInformationExtractionHelper.BuildClipDefinition(socketProcess, clipProcess, rootClipIo, clipProcess.Parent.AliasName, ipXactPath);
        }

        public static void SetDefaultClockMapping(IProcess clipProcess, IProcess deviceProcess)
        {
            var clipVhdlMappings = default(System.Collections.Immutable.ImmutableDictionary<string, IProcess>);
            // Acts only when mappings are present and at least one is null; RioClk40 must then
            // exist under the device, or First throws.
            if (clipProcess.TryGetValue(FpgaResourceSymbols.ClipVhdlMappings, out clipVhdlMappings) && clipVhdlMappings.ContainsValue(null))
            {
                var defaultClock = deviceProcess.SelfAndDescendantProcesses.OfKind<NationalInstruments.SystemModel.ClockKind>().First(p => p.Name == "RioClk40");
                // Keys is read once, so replacing clipVhdlMappings with each new dictionary from
                // SetItem does not disturb the loop; the final dictionary must be stored back with
                // SetValue.
                foreach (var key in clipVhdlMappings.Keys)
                {
                    if (clipVhdlMappings[key] == null)
                    {
                        clipVhdlMappings = clipVhdlMappings.SetItem(key, defaultClock);
                    }
                }
                clipProcess.SetValue(FpgaResourceSymbols.ClipVhdlMappings, clipVhdlMappings);
            }
        }
    }
}
