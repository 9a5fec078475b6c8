/*
 * Tests that query the composed host's service registry for USRP devices, FPGA targets, clocks,
 * I/O ports, slots and CLIP contents, and assert what each service returns. Each test composes its
 * own host and instantiates catalog items by name. Some select a CLIP through ChooseClip before
 * querying, so that the CLIP's resources appear under the target. The assertions cover help ids
 * and topics, driver packages, connectivity, adoptable kinds, resource naming and system-document
 * display.
 */
using System.Linq;
using NationalInstruments.Core;
using NationalInstruments.Fpga.SystemDiagram.Design;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.RealTime.SystemDiagram.Design;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using NationalInstruments.SystemModel.SourceModel;
using Xunit;

namespace NationalInstruments.Usrp.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Pairs the help id for the "SystemDesigner" context with the topic; a missing help
        /// service gives a null reference here.
        /// </summary>
        private static (string, string) Help(ServiceRegistry services, IProcess process)
        {
            var help = services.GetService<ContextHelpProcessService>(process);
            return (help.GetHelpId("SystemDesigner", process), help.GetTopic(process));
        }

        [Fact]
        public void ProcessesAnswerForHelpDriversConnectivityAndFactories()
        {
            // Composed with the X410 toggle, since later lines instantiate USRP-X410.
            var host = Plugin.Compose(Plugin.X410Toggle);
            var services = host.Services;
            var device = host.Instantiate("USRP-2940R");
            var target = device.FpgaTarget();

            // The device uses its model as help id with topic "Model", while target children share
            // "USRP.SD" with category-dot-label topics; RioClk40 maps to "Clock.40 MHz Onboard
            // Clock", so the topic uses display text, not the process name.
            Assert.Equal(("USRP-2940R", "Model"), Help(services, device));
            Assert.Equal(("USRP.SD", "Clock.40 MHz Onboard Clock"), Help(services, target.Child("RioClk40")));
            Assert.Equal(("USRP.SD", "Clock.DataClk"), Help(services, target.Child("DataClk")));
            Assert.Equal(("USRP.SD", "IO.DIO Port 0"), Help(services, target.Child("DIO Port 0")));
            Assert.Equal(("USRP.SD", "IO.GPIO Port 0"), Help(services, host.Instantiate("USRP-X410").FpgaTarget().Child("GPIO Port 0")));
            // Each package is rendered as display name, space, minimum version, and Assert.Equal
            // compares the sequences in order.
            Assert.Equal(new[] { "NI-USRP 18.5.0", "USRP RIO Runtime 18.1.0", "USRP RIO Support for LabVIEW NXG 3.0 18.5.0" },
                services.GetService<IHardwareDriverService>(device).RequiredPackages.Select(p => p.DisplayName + " " + p.MinimumRequiredVersion));
            // The device's only connected neighbor is its own FPGA target.
            Assert.Equal(new[] { target }, services.GetService<IConnectivityService>(device).GetConnectedNeighbors(device));
            Assert.Equal(new[] { SoftwareKind.Name }, services.GetService<IProcessFactoryService>(target).GetAdoptableKinds(target));
            Assert.Equal(new[] { SoftwareKind.Name }, services.GetService<IProcessFactoryService>(host.Instantiate("USRP-2974").Child("Real-Time Controller")).GetAdoptableKinds(null));
            // The MGT slot and the X410 daughterboard slot each offer exactly one adoptable kind,
            // checked by local name.
            Assert.Equal("Process.UsrpMgtClip", services.GetService<IProcessFactoryService>(target.Child("USRP-X310 MGT")).GetAdoptableKinds(null).Single().LocalName);
            Assert.Equal("Process.UsrpX400DaughterBoardAccessory", services.GetService<IProcessFactoryService>(host.Instantiate("USRP-X410").Child("Daughterboard Slot 1")).GetAdoptableKinds(null).Single().LocalName);
        }

        [Fact]
        public void ClockHelpNeedsAUsrpFpgaTargetAbove()
        {
            var host = Plugin.Compose();

            // A standalone TenGbEClip instance's SysClk156 has no help service; the same clock
            // gets help only once the CLIP sits under a USRP-2940R target.
            Assert.Null(host.Services.GetService<ContextHelpProcessService>(host.Instantiate("TenGbEClip").Child("SysClk156")));
            var device = host.Instantiate("USRP-2940R");
            host.ChooseClip(device, "TenGbEClip");
            Assert.Equal(("USRP.SD", "Clock.SysClk156"), Help(host.Services, device.Child("SysClk156")));
        }

        [Fact]
        public void NameControlBundlesClipResourcesUnderTargetAndClip()
        {
            var host = Plugin.Compose();
            var device = host.Instantiate("USRP-2940R");
            host.ChooseClip(device, "TenGbEClip");
            // Resolves the name-control service for a named descendant of the device; Child throws
            // if the name is missing or repeated.
            IFpgaContentNameControlService NameControl(string name) => host.Services.GetService<IFpgaContentNameControlService>(device.Child(name));
            // The target's alias name is the first segment of every dependency target below.
            var target = device.FpgaTarget().AliasName;

            Assert.Equal("Ethernet Port 0", NameControl("Ethernet Port 0").GetResourceName("udr", null, null, null));
            // CLIP resources are qualified as target, "10GbE", resource, while DIO Port 0 sits
            // directly under the target with no CLIP segment.
            Assert.Equal(new[] { target, "10GbE", "Ethernet Port 0" }, NameControl("Ethernet Port 0").GetResourceDependencyTarget("Ethernet Port 0").Names);
            Assert.Equal(new[] { target, "10GbE", "SysClk156" }, NameControl("SysClk156").GetResourceDependencyTarget("SysClk156").Names);
            Assert.Equal(new[] { target, "DIO Port 0" }, NameControl("DIO Port 0").GetResourceDependencyTarget("DIO Port 0").Names);
            // An unknown resource name yields the shared QualifiedName.Empty instance, checked by
            // reference.
            Assert.Same(QualifiedName.Empty, NameControl("Ethernet Port 0").GetResourceDependencyTarget("Other"));
            Assert.Same(QualifiedName.Empty, NameControl("SysClk156").GetResourceDependencyTarget("Other"));
        }

        [Fact]
        public void SystemDocumentShowsUsrpHardware()
        {
            var host = Plugin.Compose(Plugin.X410Toggle);
            var services = host.Services;
            var usrp2974 = host.Instantiate("USRP-2974");
            var target = usrp2974.FpgaTarget();
            var controller = usrp2974.Child("Real-Time Controller");

            // The FPGA target and the real-time controller of a USRP-2974 must report identical
            // display settings.
            foreach (var module in new[] { target, controller })
            {
                var content = services.GetService<ISystemHardwareContentService>(module);
                Assert.Equal("UsrpHardwareModuleContentService", content.GetType().Name);
                // The tuple compares alias visibility, alias and sub-label font sizes, icon size,
                // item height, bottom spacing, model-name visibility and icon margin in one
                // assertion.
                Assert.Equal((true, 14f, 9f, 16f, 28f, 6f, true, new SMThickness(18, 4, 0, 0)),
                    (content.ShowAlias, content.AliasFontSize, content.SubLabelFontSize, content.IconSize, content.ItemHeight, content.BottomSpacing, content.ShowModelName, content.IconMargin));
            }
            Assert.EndsWith("PartsView_FPGA_24x24.xml", services.GetService<ISystemDocumentIconService>(target).GetIconUri(target).AbsoluteUri);
            Assert.EndsWith("PartsView_RTController_24x24.xml", services.GetService<ISystemDocumentIconService>(controller).GetIconUri(controller).AbsoluteUri);
            // Single requires exactly one row, and the cast throws unless it is a
            // TargetSctRowContent.
            var row = (TargetSctRowContent)services.GetService<ISystemDocumentSctContentService>(target).CreateRowContents(target, new SystemDocumentSctDataSource()).Single();
            Assert.Equal("USRP/FPGA Target", row.Path.ToString());
            Assert.Equal(SystemHardwareConstants.DefaultSystemHardwareGroup, services.GetService<ISystemHardwareGroupService>(target).Group);

            var usrp2940 = host.Instantiate("USRP-2940R");
            // Unlike the USRP-2974, the USRP-2940R device gets chassis content with a clock-gating
            // command, while its target and MGT slot get the null content instance.
            Assert.IsType<SystemHardwareChassisContentService>(services.GetService<ISystemHardwareContentService>(usrp2940));
            Assert.IsType<ClockGatingCommandContentService>(services.Query<CommandContentService>(usrp2940).Single());
            Assert.Same(NullSystemHardwareContentService.Instance, services.GetService<ISystemHardwareContentService>(usrp2940.FpgaTarget()));
            Assert.Same(NullSystemHardwareContentService.Instance, services.GetService<ISystemHardwareContentService>(usrp2940.FpgaTarget().Child("USRP-X310 MGT")));

            var prototype = host.Instantiate("USRP-Prototype");
            var mockController = prototype.Child("Xilinx Zynq Controller");
            // The prototype's controller gets the generic module content and the prototype
            // real-time command content.
            Assert.IsType<SystemHardwareModuleContentService>(services.GetService<ISystemHardwareContentService>(mockController));
            Assert.IsType<PrototypeRealTimeTargetCommandContentService>(services.Query<CommandContentService>(mockController).Single());
            Assert.Equal(SystemHardwareConstants.DefaultSystemHardwareGroup, services.GetService<ISystemHardwareGroupService>(prototype.FpgaTarget()).Group);

            var x410Target = host.Instantiate("USRP-X410").FpgaTarget();
            // The X410 target gets the same content type and SCT path as the USRP-2974 target.
            Assert.Equal("UsrpHardwareModuleContentService", services.GetService<ISystemHardwareContentService>(x410Target).GetType().Name);
            Assert.Equal("USRP/FPGA Target", services.GetService<ISystemDocumentSctContentService>(x410Target).GetPathData(x410Target).ToString());
        }

        [Fact]
        public void SctPathsSkipTreesAndSlotsButKeepTheContentsOwnSlot()
        {
            var host = Plugin.Compose();
            var device = host.Instantiate("USRP-2974");
            host.ChooseClip(device, "TenGbEClip");
            var sct = host.Services.GetService<ISystemDocumentSctContentService>(device.FpgaTarget());

            // The chosen CLIP appears as "10GbE" after the target path, while the MGT slot keeps
            // its own name as the last segment.
            Assert.Equal("USRP/FPGA Target/10GbE", sct.GetPathData(device.Child("TenGbEClip")).ToString());
            Assert.Equal("USRP/FPGA Target/USRP-X310 MGT", sct.GetPathData(device.Child("USRP-X310 MGT")).ToString());
        }
    }
}
