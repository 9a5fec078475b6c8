/*
 * Helpers that load the USRP plug-in assembly into a PluginHost with the given feature toggles and
 * then walk the process tree it builds. Tests call Compose first, then use Child and FpgaTarget to
 * find processes beneath an instantiated device. ChooseClip uses the FPGA target's configuration
 * pane to select a CLIP, naming it in the USRP system-model XML namespace.
 */
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NationalInstruments.Composition;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Usrp.Tests
{
    /// <summary>Composes the plug-in as the example host does.</summary>
    internal static class Plugin
    {
        public const string X410Toggle = "NI.USRP.FeatureToggle.X410CatalogItem";
        public const string TwinRxToggle = "NI.USRP.FeatureToggle.TwinRxCatalogItem";

        /// <summary>
        /// Each call loads the assembly by name and builds a new PluginHost.
        /// </summary>
        public static PluginHost Compose(params string[] toggles) => new PluginHost(Assembly.Load("NationalInstruments.Usrp.Plugin"), toggles);

        public static XName UsrpName(string localName) => XName.Get(localName, "http://www.ni.com/SystemDesigner/Usrp/SystemModel");

        /// <summary>
        /// The search includes the process itself, and Single throws when no process or more than
        /// one has the name.
        /// </summary>
        public static IProcess Child(this IProcess process, string name) => process.SelfAndDescendantProcesses.Single(p => p.Name == name);

        /// <summary>
        /// First throws when the device has no FPGA target kind, and takes the earliest in
        /// enumeration order when there are several.
        /// </summary>
        public static IProcess FpgaTarget(this IProcess device) => device.SelfAndDescendantProcesses.OfKind<FpgaTargetKind>().First();

        /// <summary>Chooses the CLIP (null for none) in the clip choice of the FPGA target's configuration pane.</summary>
        public static void ChooseClip(this PluginHost host, IProcess device, string clip)
        {
            var target = device.FpgaTarget();
            var choice = host.ShowConfigurationPane(target, target).First(c => c.Parameter is ChoiceCommandParameter);
            // A null clip is passed on as a null choice; any other name is qualified through
            // UsrpName.
            host.Choose(choice, clip == null ? null : UsrpName(clip), target);
        }
    }
}
