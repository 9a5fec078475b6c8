/*
 * Builds a device, optionally chooses a clip, and compiles its FPGA target with or without DRAM.
 * It then reads the PkgLvFpgaConst.vhd client file for three boolean constants, and checks the
 * constraint and netlist files that DRAM adds. A target class with no DRAM files makes compilation
 * throw.
 */
using System.IO;
using System.Linq;
using NationalInstruments.Composition;
using NationalInstruments.Fpga.Dfir;
using Xunit;

namespace NationalInstruments.Usrp.Tests
{
    public class CompileTests
    {
        /// <summary>
        /// A null clip skips ChooseClip and leaves the slot empty; because toggles is a params
        /// array, callers pass it by name when they skip other optional arguments.
        /// </summary>
        private static CompilationResults Compile(string device, string clip = null, bool dram = false, params string[] toggles)
        {
            var host = Plugin.Compose(toggles);
            var built = host.Instantiate(device);
            if (clip != null)
            {
                host.ChooseClip(built, clip);
            }
            return host.Compiler.Compile(built.FpgaTarget(), dram);
        }

        /// <summary>
        /// Single throws unless the results hold exactly one client file with this key.
        /// </summary>
        private static string Constants(CompilationResults results) => results.ClientFiles.Single(f => f.Key == "PkgLvFpgaConst.vhd").Value;

        [Fact]
        public void CompilingWritesTheUsrpConstantsPackage()
        {
            var constants = Constants(Compile("USRP-2940R"));

            // These are the values for a USRP-2940R with no clip and no DRAM.
            Assert.Contains("constant kInsertBank0Mig : boolean := False;", constants);
            Assert.Contains("constant kRadioSettingsBusAt40 : boolean := True;", constants);
            Assert.Contains("constant kSfpClipPopulated : boolean := False;", constants);
        }

        [Fact]
        public void DramAddsTheTargetClassConstraintAndNetlist()
        {
            var results = Compile("USRP-2953R120", dram: true);

            Assert.Contains("constant kInsertBank0Mig : boolean := True;", Constants(results));
            // The one constraint must match, character for character, the DRAM constraint file
            // under the X310/200 resource folder copied next to the test binaries.
            Assert.Equal(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "FpgaTargetResources/USRP/X310/200/DRAMFiles/UsrpRioDram.xdc")), results.Constraints.Single());
            // Exactly one extra client file, the bank 0 netlist from the same folder, is added.
            Assert.EndsWith(Path.Combine("X310", "200", "DRAMFiles", "DramBank0.edf"), results.ClientFilePaths.Single());
        }

        [Fact]
        public void AClipInTheSlotPopulatesTheSfpClip()
        {
            Assert.Contains("constant kSfpClipPopulated : boolean := True;", Constants(Compile("USRP-2940R", "TenGbEClip")));
        }

        [Fact]
        public void TheRadioSettingsBusRunsAt40MhzOnlyOnThe294xAnd295xTargetClasses()
        {
            // The constant follows the target class string: the 294xR/295xR class gives True,
            // while the TwinRx class "USRP 2945; 2955" gives False.
            Assert.Contains("constant kRadioSettingsBusAt40 : boolean := True;", Constants(Compile("USRP-2940R120")));
            Assert.Contains("constant kRadioSettingsBusAt40 : boolean := False;", Constants(Compile("USRP-2945", toggles: Plugin.TwinRxToggle)));
        }

        [Fact]
        public void DramOnATargetClassWithoutDramFilesFails()
        {
            // The X410 target class has no DRAM files, so asking for DRAM throws an
            // InvalidStateException that names the class.
            var error = Assert.Throws<InvalidStateException>(() => Compile("USRP-X410", dram: true, toggles: Plugin.X410Toggle));
            Assert.Equal("Invalid target class: USRP X410", error.Message);
        }
    }
}
