/*
 * Fills an in-memory system API back end with a system model number and devices given as resource
 * name and product id. It runs discovery into a new system and checks which devices got catalog
 * content. In the tests, known product ids map to USRP items, while 99999 and 0 produce nothing.
 * On system model 31131, one device becomes the FPGA target of a USRP-2974, and two devices each
 * get content of their own. The remote system filter export is also checked.
 */
using System.Linq;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemManagement;
using NationalInstruments.Usrp.SystemModel;
using Xunit;

namespace NationalInstruments.Usrp.Tests
{
    public class DiscoveryTests
    {
        /// <summary>
        /// The host is returned along with the results so that tests can open configuration panes
        /// on discovered content.
        /// </summary>
        private static (SystemRoot System, System.Collections.Generic.List<NationalInstruments.Composition.DiscoveredContent> Found, NationalInstruments.Composition.PluginHost Host) Discover(int systemModel, params (string Name, int ProductId)[] devices)
        {
            var host = Plugin.Compose();
            var backEnd = new InMemorySystemApiBackEnd(systemModel);
            foreach (var device in devices)
            {
                backEnd.AddDevice(device.Name, device.ProductId);
            }
            var system = host.CreateSystem();
            return (system, host.Discover(system, backEnd), host);
        }

        private static string ResourceNameCommand(NationalInstruments.Composition.PluginHost host, IProcess content) =>
            ((TextCommandParameter)host.ShowConfigurationPane(content, content).Single(c => c.Command.LabelTitle == "USRP RIO Resource Name Command").Parameter).Text;

        [Fact]
        public void DiscoveredDevicesGetContentFromTheirCatalogItems()
        {
            // Product ids 30803 and 30806 map to USRP-2940R and USRP-2944R; RIO2 with 99999 gets
            // no content and no discovery entry.
            var (system, found, _) = Discover(12345, ("RIO0", 30803), ("RIO1", 30806), ("RIO2", 99999));

            Assert.Equal(new[] { ("RIO0", "USRP-2940R"), ("RIO1", "USRP-2944R") }, system.Subprocesses.Select(p => (p.Name, p.GetCatalogItemName().LocalName)));
            Assert.DoesNotContain(found, f => f.Resource.Name == "RIO2");
        }

        [Fact]
        public void TheOnlyDeviceOfASystemWithoutModelNumberGetsContentAndProductIdZeroIsUnknown()
        {
            // System model 0 still lets its one device get content, whereas a device with product
            // id 0 yields no discovery entry at all.
            var (system, _, _) = Discover(0, ("RIO0", 30803));
            var (_, found, _) = Discover(12345, ("RIO1", 0));

            Assert.Equal(new[] { ("RIO0", "USRP-2940R") }, system.Subprocesses.Select(p => (p.Name, p.GetCatalogItemName().LocalName)));
            Assert.Empty(found);
        }

        [Fact]
        public void TheOnlyDeviceOfARealTimeSystemIsItsFpgaTarget()
        {
            var (system, found, host) = Discover(31131, ("RIO0", 31131));

            var usrp2974 = system.Subprocesses.Single();
            Assert.Equal("USRP-2974", usrp2974.Name);
            var target = usrp2974.FpgaTarget();
            // The discovery entry points at the FPGA target inside the USRP-2974 rather than at
            // the device process.
            Assert.Contains(found, f => f.Resource.Name == "RIO0" && f.Content == target && f.How == "associated as InternalUSRP");
            Assert.Equal("RIO0", target.GetValue(UsrpSymbols.UsrpRioResourceName));
            // The resource name shown in the device's pane is the one stored on its FPGA target.
            Assert.Equal("RIO0", ResourceNameCommand(host, usrp2974));
        }

        [Fact]
        public void TwoDevicesOfARealTimeSystemGetContentOfTheirOwn()
        {
            // With two devices, the USRP-2974 process is still created, and each device becomes
            // its own process after it.
            var (system, _, host) = Discover(31131, ("RIO0", 30806), ("RIO1", 30806));

            Assert.Equal(new[] { "USRP-2974", "RIO0", "RIO1" }, system.Subprocesses.Select(p => p.Name));
            // The USRP-2974 here has no resource assigned, so its pane shows ValueNotAvailable.
            Assert.Equal(IdentityCommands.ValueNotAvailable, ResourceNameCommand(host, system.Subprocesses.First()));
        }

        [Fact]
        public void RemoteSystemFilterSupportsUsrpStandAloneDevicesOnKnownArchitectures()
        {
            // Single requires exactly one filter export; the four calls below test system type and
            // architecture separately.
            var filter = Plugin.Compose().GetExportedValues<IRemoteSystemFilter>().Single();

            Assert.True(filter.SupportsSystem(new RemoteSystem("USRP Stand-Alone Devices", "NI-Linux x64")));
            Assert.True(filter.SupportsSystem(new RemoteSystem("USRP Stand-Alone Devices", "Linux-ARMv7")));
            Assert.False(filter.SupportsSystem(new RemoteSystem("USRP Stand-Alone Devices", "Windows x64")));
            Assert.False(filter.SupportsSystem(new RemoteSystem("PXI Systems", "NI-Linux x64")));
        }
    }
}
