using NationalInstruments.SourceModel;
using NationalInstruments.SystemDesigner.Editor;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.Usrp.SystemModel
{
        /// <summary>
        /// Service to provide connectivity between FPGA Targets and FPGA Devices
        /// </summary>
    class FpgaExternalDeviceConnectivityService : IConnectivityService
    {
        /// <summary>
        /// Returns a list of the connected neighbors for a given piece of content
        /// </summary>
        public IEnumerable<IProcess> GetConnectedNeighbors(IProcess content)
        {
            // Only direct subprocesses count, and only those of the three FPGA target kinds. Any
            // other child and any deeper descendant is left out. The result is evaluated lazily.
            return content.Subprocesses.Where(p => p.Kind.IsKind<FpgaExternalDeviceTargetKind>() || p.Kind.IsKind<UsrpRioRealTimeFpgaTargetKind>() || p.Kind.IsKind<UsrpX400FpgaTargetKind>());
        }       
    }
}
