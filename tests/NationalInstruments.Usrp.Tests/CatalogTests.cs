/*
 * Composes the host with both feature toggles and checks the catalog size. It then instantiates
 * one item from each family and inspects the process trees they build: the USRP-2940R X310-class
 * device, the USRP-2974 real-time device, the USRP-X410 and the 10GbE clip. Each check reads alias
 * names, process kinds, children looked up by name and dynamic property values.
 */
using System.Collections.Immutable;
using System.Linq;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.Mxi.SystemModel;
using NationalInstruments.RemoteNativeTarget.DataTypes;
using NationalInstruments.RemoteNativeTarget.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using NationalInstruments.Usrp.SystemModel;
using Xunit;

namespace NationalInstruments.Usrp.Tests
{
    public class CatalogTests
    {
        [Fact]
        public void DevicesOfEachFamilyAndClipsBuildFromTheirResources()
        {
            // Both toggles are enabled, so the catalog includes the items that PaletteTests shows
            // are left out without them, such as USRP-2945 and USRP-X410, which are instantiated
            // below.
            var host = Plugin.Compose(Plugin.X410Toggle, Plugin.TwinRxToggle);
            Assert.Equal(23, host.Catalog.Items.Count());

            var x310 = host.Instantiate("USRP-2940R");
            Assert.Equal(("USRP", typeof(FpgaExternalDeviceKind)), (x310.AliasName, x310.Kind.GetType()));
            // The FPGA target child is found by its full name, which carries the target class
            // string and the 120 MSps rate.
            var target = x310.Child("USRP 294xR; 295xR 120 MSps");
            Assert.IsType<FpgaExternalDeviceTargetKind>(target.Kind);
            // Only the MGT slot is checked for the flag, not the target itself.
            Assert.True(target.Child("USRP-X310 MGT").GetValue(UsrpSymbols.SlotRequiresClockMapping));
            Assert.IsType<UsrpMgtClipSocketKind>(target.Child("MGT Socket").Kind);
            Assert.IsType<UsrpEditCompilationResultsKind>(target.Child("UsrpEditCompilationResults").Kind);
            Assert.IsType<MxiConnectorKind>(target.Child("PCIe x4 (Upstream)").Kind);
            // A TwinRx device gets its own target class string, "USRP 2945; 2955", which
            // CompileTests relies on for the radio settings bus constant.
            Assert.Equal("USRP 2945; 2955", host.Instantiate("USRP-2945").FpgaTarget().GetValue(FpgaResourceSymbols.FpgaTargetInfo).TargetClass);

            var realTime = host.Instantiate("USRP-2974");
            var controller = realTime.Child("Real-Time Controller");
            // The real-time controller is a separate child from the FPGA target, carrying the
            // operating system and processor the remote target needs.
            Assert.Equal((TargetOperatingSystem.NILinuxRT64, TargetProcessor.X64), (controller.GetValue(RemoteNativeTargetSymbols.OperatingSystem), controller.GetValue(RemoteNativeTargetSymbols.Processor)));
            // On the 2974 the FPGA target is aliased "FPGA Target", and its model name carries the
            // "NI " prefix that the catalog name lacks.
            Assert.Equal(("FPGA Target", "NI USRP-2974"), (realTime.FpgaTarget().AliasName, realTime.FpgaTarget().GetValue(Symbols.ModelName)));
            Assert.Equal(2, realTime.Subprocesses.OfKind<NetworkInterfaceKind>().Count());
            Assert.NotNull(realTime.Child("PCIe x4 (Downstream)"));

            var x410 = host.Instantiate("USRP-X410");
            // The two daughterboard slots come back in slot order; DaughterboardTests builds these
            // names from a number.
            Assert.Equal(new[] { "Daughterboard Slot 1", "Daughterboard Slot 2" }, x410.Subprocesses.OfKind<UsrpX410DaughterBoardSlotKind>().Select(p => p.Name));
            Assert.Equal(2, x410.FpgaTarget().Subprocesses.OfKind<UsrpX410DaughterBoardClipSocketKind>().Count());

            var clip = host.Instantiate("TenGbEClip");
            Assert.Equal(("10GbE", "10GbE"), (clip.AliasName, clip.GetValue(Symbols.ModelName)));
            Assert.Equal(new[] { "Ethernet Port 0", "Ethernet Port 1" }, clip.Child("ClipIO").Subprocesses.Select(p => p.Name));
            Assert.Equal(new[] { "SysClk156", "MgtRefClk" }, clip.Subprocesses.OfKind<ClockKind>().Select(p => p.Name));
            // The catalog copy of the clip has every VHDL clock mapping null; ClipTests shows that
            // unmapped entries take RioClk40 once the clip is placed in a device.
            Assert.All(clip.GetValue(FpgaResourceSymbols.ClipVhdlMappings).Values, Assert.Null);
            Assert.Equal(UsrpX400RfDaughterBoardClipCatalogItem.Name, host.Instantiate("RF_Daughterboard").GetValue(UsrpSymbols.CompatibleDaughterBoardClip));
        }
    }
}
