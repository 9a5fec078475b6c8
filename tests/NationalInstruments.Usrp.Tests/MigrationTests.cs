/*
 * Feeds a Project element, with one Process child per Path attribute, to the host migration for
 * the USRP namespace from a given file version. It then checks the rewritten paths and the
 * namespaces the migration reports as added. The 4.0.0d1 module mutation and the 4.0.0d4 120A
 * conversion also run directly, to test their forward result and backward refusal.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel.Mutation;
using Xunit;

namespace NationalInstruments.Usrp.Tests
{
    public class MigrationTests
    {
        /// <summary>
        /// Usrp is the namespace in braces, used as a prefix; Mxi is bare, so paths wrap it
        /// themselves, and {{{Mxi}}} in an interpolated string gives {namespace}.
        /// </summary>
        private const string Usrp = "{http://www.ni.com/SystemDesigner/Usrp/SystemModel}";
        private const string Mxi = "http://www.ni.com/Mxi.Framework.LabVIEW.Extensions/SystemModel";

        private static XElement Project(params string[] paths) => new XElement("Project", paths.Select(p => new XElement("Process", new XAttribute("Path", p))));

        private static string[] Paths(XElement root) => root.Elements().Select(e => (string)e.Attribute("Path")).ToArray();

        private static XElement Migrate(XElement root, string fromVersion, out System.Collections.Generic.IDictionary<string, Version> added)
        {
            // The root is passed by ref because migration may replace it; the return value maps
            // each added namespace to its version.
            added = Plugin.Compose().Migrate(ref root, "http://www.ni.com/SystemDesigner/Usrp/SystemModel", fromVersion.Parse());
            return root;
        }

        [Fact]
        public void OldProjectIsRewrittenByTheNewerMutationsInVersionOrder()
        {
            // From 4.0.0d0 every mutation runs: the first path gains a "USRP-2942R/" device
            // prefix, the Upstream connector becomes "PCIe x4 (Upstream)", and the X310 path and
            // the bare USRP-2953R name both gain an "Old" suffix.
            var root = Migrate(Project(
                $"[{Usrp}USRP-2942R]USRP 294xR; 295xR 120 MSps",
                $"[{Usrp}USRP-2942R]USRP-2942R/USRP 294xR; 295xR 120 MSps/[{{{Mxi}}}CopperG1X4Def]Upstream",
                $"[{Usrp}USRP-2953R]USRP X310; 294xR; 295xR",
                $"{Usrp}USRP-2953R"), "4.0.0d0", out var added);

            Assert.Equal(new[]
            {
                $"[{Usrp}USRP-2942R]USRP-2942R/USRP 294xR; 295xR 120 MSps",
                $"[{Usrp}USRP-2942R]USRP-2942R/USRP 294xR; 295xR 120 MSps/[{{{Mxi}}}CopperG1X4Def]PCIe x4 (Upstream)",
                $"[{Usrp}USRP-2953ROld]USRP-2953ROld/USRP X310; 294xR; 295xR",
                $"{Usrp}USRP-2953ROld",
            }, Paths(root));
            // The first element gets a CustomAlias equal to the device name that was inserted into
            // its path.
            Assert.Equal("USRP-2942R", (string)root.Elements().First().Attribute("CustomAlias"));
            // The Mxi namespace is reported as added, at version 4.0.0d0.
            Assert.Equal("4.0.0d0".Parse(), added[Mxi]);
        }

        [Fact]
        public void MutationsAtOrBelowTheFileVersionDoNotRun()
        {
            // From 4.0.0d3 the d1 module mutation is skipped, so the first path keeps its old
            // form, while the d4 conversion still renames the X310 path to USRP-2943ROld.
            var root = Migrate(Project(
                $"[{Usrp}USRP-2942R]USRP 294xR; 295xR 120 MSps",
                $"[{Usrp}USRP-2943R]USRP X310; 294xR; 295xR"), "4.0.0d3", out var added);

            Assert.Equal(new[] { $"[{Usrp}USRP-2942R]USRP 294xR; 295xR 120 MSps", $"[{Usrp}USRP-2943ROld]USRP-2943ROld/USRP X310; 294xR; 295xR" }, Paths(root));
            Assert.Empty(added);
        }

        [Fact]
        public void ExactCatalogNamesAreRenamedOnlyWhereAnX310PathWasFound()
        {
            var mutation = new Usrp120AConversionMutation("4.0.0d4".Parse(), DateTime.Today);
            var withoutX310 = Project($"{Usrp}USRP-2940R");
            var withX310 = Project($"{Usrp}USRP-2940R", $"[{Usrp}USRP-2942R]USRP X310; 294xR; 295xR");

            // Without any X310 target class path the conversion reports no change and leaves the
            // bare name alone; one X310 path anywhere makes it rename the bare name too.
            Assert.False(mutation.MutateForward(ref withoutX310, out _));
            Assert.Equal($"{Usrp}USRP-2940R", Paths(withoutX310)[0]);
            Assert.True(mutation.MutateForward(ref withX310, out _));
            Assert.Equal($"{Usrp}USRP-2940ROld", Paths(withX310)[0]);
        }

        [Fact]
        public void FilesThatAreNotProjectsStayAndMutationsDoNotGoBackward()
        {
            var other = new XElement("Library", new XAttribute("Path", $"[{Usrp}USRP-2942R]USRP 294xR; 295xR 120 MSps"));
            var before = other.ToString();

            // A root named Library instead of Project comes back unchanged, even from the oldest
            // version.
            Assert.Equal(before, Migrate(other, "4.0.0d0", out var added).ToString());
            Assert.Empty(added);
            var root = Project();
            // The module mutation cannot run backward and throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => new UsrpModuleProcessMutation("4.0.0d1".Parse(), DateTime.Today).MutateBackward(ref root, out _));
        }
    }
}
