using NationalInstruments.SourceModel;
using NationalInstruments.Fpga.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents the FPGA target on the X400 form factor.
    /// </summary>
    [ExportKind(typeof(UsrpX400FpgaTargetKind))]
    public class UsrpX400FpgaTargetKind : FpgaTargetKind
    {
        /// <summary>
        /// Creates a new instance of the UsrpX400FpgaTargetKind class.
        /// </summary>
        public UsrpX400FpgaTargetKind()
            : base()
        {
        }

        /// <summary>
        /// FPGA target on USRP X400
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpX400FpgaTargetKind", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
