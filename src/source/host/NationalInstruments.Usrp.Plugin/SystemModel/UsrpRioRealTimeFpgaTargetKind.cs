using NationalInstruments.SourceModel;
using NationalInstruments.Fpga.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents FPGA target implemented in LabVIEW RT on a USRP device.
    /// </summary>
    [ExportKind(typeof(UsrpRioRealTimeFpgaTargetKind))]
    public class UsrpRioRealTimeFpgaTargetKind : FpgaTargetKind
    {
        /// <summary>
        /// Creates a new instance of the UsrpRioRealTimeFpgaTargetKind class.
        /// </summary>
        public UsrpRioRealTimeFpgaTargetKind()
            : base()
        {
        }

        /// <summary>
        /// FPGA target on USRP
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpRioRealTimeFpgaTarget", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
