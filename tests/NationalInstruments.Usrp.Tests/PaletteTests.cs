/*
 * Lists palette entries from a host composed with and without the feature toggles. Without toggles
 * there are 16 entries, all in "USRP Targets", and the toggled items are missing. With both
 * toggles there are 20, including X410, the RF daughterboard and TwinRx, and both toggles are
 * listed. The example host program returns 2 when --enable has no toggle name after it.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace NationalInstruments.Usrp.Tests
{
    public class PaletteTests
    {
        [Fact]
        public void PaletteListsTheUsrpTargetsWithoutTheToggledParts()
        {
            var entries = Plugin.Compose().Palette().ToList();

            Assert.Equal(16, entries.Count);
            Assert.All(entries, e => Assert.Equal("USRP Targets", e.Category));
            var usrp2940 = entries.Single(e => e.CatalogItemName == "USRP-2940R");
            // The display and short names come from the catalog item rather than its catalog name,
            // and the weight orders the entry within its category.
            Assert.Equal(("USRP-2940 CLIP", "USRP-2940", 0.4), (usrp2940.DisplayName, usrp2940.ShortName, usrp2940.Weight));
            Assert.Contains(entries, e => e.CatalogItemName == "USRP-2974" && e.DisplayName == "USRP-2974 Clock 200 CLIP");
            // Without toggles, neither TwinRx device, the X410 nor the daughterboard appears.
            Assert.DoesNotContain(entries, e => new[] { "USRP-2945", "USRP-2955", "USRP-X410", "RF_Daughterboard" }.Contains(e.CatalogItemName));
        }

        [Fact]
        public void EnabledTogglesAddTheirPartsAndTheTogglesAreListed()
        {
            var host = Plugin.Compose(Plugin.X410Toggle, Plugin.TwinRxToggle);
            var entries = host.Palette().ToList();

            // The 20 entries are four more than the 16 without toggles, matching the four names
            // excluded above.
            Assert.Equal(20, entries.Count);
            Assert.Contains(entries, e => e.CatalogItemName == "USRP-X410" && e.DisplayName == "USRP RIO - X410" && e.ShortName == "USRP-X410");
            Assert.Contains(entries, e => e.CatalogItemName == "RF_Daughterboard" && e.DisplayName == "USRP X410 RF DaughterBoard");
            Assert.Contains(entries, e => e.CatalogItemName == "USRP-2955");
            var toggles = host.FeatureToggles().Select(t => (t.Category, t.Description, t.Name)).ToList();
            Assert.Contains(("USRP", "Enable X410 Catalog Item", Plugin.X410Toggle), toggles);
            Assert.Contains(("USRP", "Enable TwinRx Catalog Item", Plugin.TwinRxToggle), toggles);
        }

        [Fact]
        public void TheExampleHostPrintsItsUsageWhenEnableHasNoToggle()
        {
            // UsrpHost is loaded by assembly name, so it must sit beside the test binaries; its
            // entry point is static, hence the null target.
            var entryPoint = Assembly.Load("UsrpHost").EntryPoint;

            // The string array is wrapped in an object array because it is the entry point's
            // single argument.
            Assert.Equal(2, entryPoint.Invoke(null, new object[] { new[] { "--enable" } }));
        }
    }
}
