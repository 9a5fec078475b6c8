/*
 * Places the RF daughterboard into one of the X410's two numbered slots inside a committed
 * transaction. It checks that a mock_daughterboard clip appears only in the socket with the same
 * number and that the socket references it. Removing the daughterboard and running the rules takes
 * the clip out and unsets the reference.
 */
using System.Linq;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.SourceModel;
using Xunit;

namespace NationalInstruments.Usrp.Tests
{
    public class DaughterboardTests
    {
        private static (IProcess Device, IProcess Daughterboard) Place(int slot)
        {
            var device = Plugin.Compose(Plugin.X410Toggle).Instantiate("USRP-X410");
            var facade = device.FindSystemModelFacade();
            // The transaction is committed before returning and disposed at the end of the method;
            // the tests read the sockets right after, expecting the clip already placed.
            using var transaction = facade.TransactionManager.BeginTransaction("Place");
            // The slot name is built from the number, so only 1 and 2 exist on the X410, as
            // CatalogTests lists.
            var daughterboard = facade.Instantiate(Plugin.UsrpName("RF_Daughterboard"), device.Child("Daughterboard Slot " + slot));
            transaction.Commit();
            return (device, daughterboard);
        }

        private static IProcess Socket(IProcess device, int index) => device.FpgaTarget().Child("Daughterboard Socket " + index);

        [Fact]
        public void PlacingTheRfDaughterboardPutsTheMockClipInTheMatchingSocket()
        {
            var (device, _) = Place(1);

            var clip = Socket(device, 1).Subprocesses.Single();
            Assert.Equal("mock_daughterboard", clip.Name);
            Assert.Same(clip, Socket(device, 1).GetValue(FpgaResourceSymbols.ClipReference));
            Assert.Empty(Socket(device, 2).Subprocesses);
        }

        [Fact]
        public void TheSecondSlotPairsWithTheSecondSocket()
        {
            var (device, _) = Place(2);

            Assert.Empty(Socket(device, 1).Subprocesses);
            Assert.Equal("mock_daughterboard", Socket(device, 2).Subprocesses.Single().Name);
        }

        [Fact]
        public void RemovingTheDaughterboardRemovesItsClip()
        {
            var (device, daughterboard) = Place(1);
            var facade = device.FindSystemModelFacade();

            facade.RemoveContent(daughterboard);
            // RunRules is called after RemoveContent and before the checks, which expect both the
            // clip and its reference gone.
            facade.RunRules();

            Assert.Empty(Socket(device, 1).Subprocesses);
            Assert.False(Socket(device, 1).TryGetValue(FpgaResourceSymbols.ClipReference, out _));
        }
    }
}
