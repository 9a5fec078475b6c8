using System.ComponentModel.Composition;

using NationalInstruments.Core;
using NationalInstruments.SystemManagement;

namespace NationalInstruments.Usrp.SystemDesigner.Discovery
{
    /// <summary>
    ///  Exported class that implements the filtering interface for USRP RIO Targets.
    /// </summary>
    [Export(typeof(IRemoteSystemFilter))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal class UsrpRemoteSystemFilter : IRemoteSystemFilter
    {
        /// <summary>
        ///  Returns whether the system is a supported USRP stand-alone device.
        /// </summary>
        /// <param name="system">
        ///  An instance of RemoteSystem.
        /// </param>
        /// <returns>
        ///  True if the system is a USRP stand-alone device with a supported operating system architecture.
        /// </returns>
        public bool SupportsSystem(IRemoteSystem system)
        {
            // Both the device class and one of the two architectures must match exactly; string
            // equality here is ordinal and case-sensitive.
            return (system.DeviceClass == LocalizationHelpers.NotLocalized("USRP Stand-Alone Devices"))
                && ((system.OperatingSystemArchitecture == "NI-Linux x64") || (system.OperatingSystemArchitecture == "Linux-ARMv7"));
        }
    }
}
