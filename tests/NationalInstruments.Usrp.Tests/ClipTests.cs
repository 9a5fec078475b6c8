/*
 * Covers clip placement in the MGT clip slot of a device's FPGA target. Choosing a clip puts a
 * copy in the slot, points the socket's ClipReference at that copy and maps the clip's VHDL clocks
 * to target clocks. Choosing another clip replaces it, and choosing null empties the slot and
 * unsets the reference. Other tests cover clock mappings preset on the catalog item, X410 clip
 * definition paths, and model swaps that rebuild the clip in the new device.
 */
using System.Collections.Immutable;
using System.Linq;
using NationalInstruments.Fpga.SystemDiagram.Design;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using NationalInstruments.Usrp.SystemModel;
using Xunit;

namespace NationalInstruments.Usrp.Tests
{
    public class ClipTests
    {
        /// <summary>
        /// Slot and Socket each expect exactly one process of their kind under the FPGA target;
        /// Single throws otherwise, which fails the test.
        /// </summary>
        private static IProcess Slot(IProcess device) => device.FpgaTarget().Subprocesses.OfKind<UsrpMgtClipSlotKind>().Single();

        private static IProcess Socket(IProcess device) => device.FpgaTarget().Subprocesses.OfKind<UsrpMgtClipSocketKind>().Single();

        [Fact]
        public void ChoosingAClipPutsItInTheSlotAndSwitchingReplacesIt()
        {
            var host = Plugin.Compose();
            var device = host.Instantiate("USRP-2940R");
            var target = device.FpgaTarget();
            var pane = host.ShowConfigurationPane(target, target);
            // The pane is opened with the target as both arguments and shows two commands: the
            // clip choice and the shared clock mapping editor.
            Assert.Equal(new[] { "USRP-X310 MGT command", "Edit Clock Mapping" }, pane.Select(c => c.Command.LabelTitle));
            Assert.All(pane, c => Assert.Equal("USRP Clips", c.Group.LabelTitle));
            Assert.Same(FpgaResourceCommands.EditClockMappingCommand, pane[1].Command);
            // Before any clip is chosen, the choice lists only the two clips by display name, with
            // no null entry.
            Assert.Equal(new[] { "Aurora", "10GbE" }, ((ChoiceCommandParameter)pane[0].Parameter).Choices.Select(c => c.DisplayName));

            host.ChooseClip(device, "TenGbEClip");
            var clip = Slot(device).Subprocesses.Single();
            Assert.Equal("TenGbEClip", clip.Name);
            // Same checks identity: the socket references the very process that sits in the slot.
            Assert.Same(clip, Socket(device).GetValue(FpgaResourceSymbols.ClipReference));
            // The catalog mappings are all null, so after placement every clock of this clip maps
            // to the target's RioClk40.
            Assert.All(clip.GetValue(FpgaResourceSymbols.ClipVhdlMappings).Values, c => Assert.Same(target.Child("RioClk40"), c));
            // The IP-XACT path is built from the device folder (X310) and the clip name twice,
            // folder then file prefix.
            Assert.EndsWith("USRP/X310/CLIP/TenGbEClip/TenGbEClip_IPXACT.xml", host.Compiler.GetClipDefinitions(target).Single().IpXactPath);
            var choice = (ChoiceCommandParameter)host.ShowConfigurationPane(target, target)[0].Parameter;
            // Once a clip is chosen, the choices gain a leading null value, and their values are
            // full catalog names rather than display names.
            Assert.Equal(new object[] { null, Plugin.UsrpName("DualAurora"), Plugin.UsrpName("TenGbEClip") }, choice.Choices.Select(c => c.Value));
            Assert.Equal(Plugin.UsrpName("TenGbEClip"), choice.Chosen);

            // Switching clips leaves exactly one process in the slot, and the socket reference
            // follows it to the new clip.
            host.ChooseClip(device, "DualAurora");
            Assert.Equal("DualAurora", Slot(device).Subprocesses.Single().Name);
            Assert.Equal("DualAurora", Socket(device).GetValue(FpgaResourceSymbols.ClipReference).Name);
        }

        [Fact]
        public void ChoosingNoneEmptiesTheSlotAndResetsTheReference()
        {
            var host = Plugin.Compose();
            var device = host.Instantiate("USRP-2974");
            host.ChooseClip(device, "DualAurora");

            host.ChooseClip(device, null);

            Assert.Empty(Slot(device).Subprocesses);
            // TryGetValue returning false means the reference is unset, not merely set to null.
            Assert.False(Socket(device).TryGetValue(FpgaResourceSymbols.ClipReference, out _));
        }

        [Fact]
        public void OnlyUnmappedClipClocksTakeRioClk40()
        {
            var host = Plugin.Compose();
            var device = host.Instantiate("USRP-2940R");
            var dataClock = device.FpgaTarget().Child("DataClk");
            var catalogClip = host.Catalog.GetItem(Plugin.UsrpName("TenGbEClip")).Root;
            // Editing the catalog item's root changes what later placements copy: SysClk156 is
            // preset to DataClk, so only MgtRefClk, still null, falls back to RioClk40.
            catalogClip.SetValue(FpgaResourceSymbols.ClipVhdlMappings, catalogClip.GetValue(FpgaResourceSymbols.ClipVhdlMappings).SetItem("SysClk156", dataClock));

            host.ChooseClip(device, "TenGbEClip");

            var mappings = Slot(device).Subprocesses.Single().GetValue(FpgaResourceSymbols.ClipVhdlMappings);
            Assert.Same(dataClock, mappings["SysClk156"]);
            Assert.Same(device.FpgaTarget().Child("RioClk40"), mappings["MgtRefClk"]);
        }

        [Fact]
        public void X410ClipDefinitionsComeFromTheX410Folder()
        {
            var host = Plugin.Compose(Plugin.X410Toggle);
            var device = host.Instantiate("USRP-X410");
            var socket = device.FpgaTarget().Child("Daughterboard Socket 1");
            // The clip is instantiated straight into the socket through the facade and the
            // reference is set by hand, without ChooseClip; the compiler still reports it.
            var clip = device.FindSystemModelFacade().Instantiate(Plugin.UsrpName("mock_daughterboard"), socket);
            socket.SetValue(FpgaResourceSymbols.ClipReference, clip);

            var definition = host.Compiler.GetClipDefinitions(device.FpgaTarget()).Single();

            // The single definition carries the socket that holds the reference, and its path uses
            // the X410 folder instead of X310.
            Assert.Same(socket, definition.Socket);
            Assert.EndsWith("USRP/X410/CLIP/mock_daughterboard/mock_daughterboard_IPXACT.xml", definition.IpXactPath);
        }

        [Fact]
        public void ModelSwapInstantiatesTheClipAgainInTheNewDevice()
        {
            var host = Plugin.Compose();
            var device = host.Instantiate("USRP-2940R");
            host.ChooseClip(device, "DualAurora");

            // Swapping to USRP-2953R120 builds a new device and detaches the old one, so later
            // checks must read from the returned process.
            var swapped = host.SwapModel(device, Plugin.UsrpName("USRP-2953R120"));

            Assert.False(device.IsRooted());
            var clip = Slot(swapped).Subprocesses.Single();
            Assert.Equal("DualAurora", clip.Name);
            Assert.Same(clip, Socket(swapped).GetValue(FpgaResourceSymbols.ClipReference));
            // The clip's UserClk maps to the RioClk40 of the new target, so mappings are rebuilt
            // in the new device rather than kept from the old one.
            Assert.Same(swapped.FpgaTarget().Child("RioClk40"), clip.GetValue(FpgaResourceSymbols.ClipVhdlMappings)["UserClk"]);
        }

        [Fact]
        public void ModelSwapWithoutAClipLeavesTheSlotEmpty()
        {
            var host = Plugin.Compose();

            // The swapped device takes the new item's name, and an empty slot stays empty.
            var swapped = host.SwapModel(host.Instantiate("USRP-2940R"), Plugin.UsrpName("USRP-2952R"));

            Assert.Equal("USRP-2952R", swapped.Name);
            Assert.Empty(Slot(swapped).Subprocesses);
        }
    }
}
