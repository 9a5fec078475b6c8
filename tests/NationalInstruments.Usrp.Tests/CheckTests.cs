/*
 * Instantiates a USRP-2940R, renames its process and runs semantic analysis on the system model
 * root, returning the warnings. The process name alone decides the outcome: "USRP-2953ROld" yields
 * exactly one deprecation warning, while "USRP-2940R" and "USRP-2944ROld" yield none.
 */
using System.Linq;
using NationalInstruments.SourceModel;
using Xunit;

namespace NationalInstruments.Usrp.Tests
{
    public class CheckTests
    {
        /// <summary>
        /// The device is built from the same catalog item every time, so any difference in warnings
        /// comes from the name set here.
        /// </summary>
        private static System.Collections.Generic.List<NationalInstruments.Composition.Warning> Check(string name)
        {
            var host = Plugin.Compose();
            var device = (Process)host.Instantiate("USRP-2940R");
            device.Name = name;
            return host.AnalyzeSemantics(device.FindSystemModelFacade().Root);
        }

        [Fact]
        public void Deprecated120ATargetsGetAWarningWithItsText()
        {
            var warning = Check("USRP-2953ROld").Single();

            Assert.Equal("USRP-2953ROld", warning.Process.Name);
            Assert.Equal("Deprecated behavior: An error should be returned instead.", warning.Text);
        }

        [Fact]
        public void CurrentTargetsGetNoWarning()
        {
            Assert.Empty(Check("USRP-2940R"));
            // An "Old" suffix is not enough by itself; only the 120A names that migration renames,
            // like 2953ROld, are flagged.
            Assert.Empty(Check("USRP-2944ROld"));
        }
    }
}
