using NationalInstruments.SourceModel;
using NationalInstruments.Fpga.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a USRP-2940R target on the UDV PXIe-7974R form factor.
    /// </summary>
    [ExportKind(typeof(MockUsrpRioRtFpgaTargetKind))]
    public class MockUsrpRioRtFpgaTargetKind : FpgaTargetKind
    {
        /// <summary>
        /// Creates a new instance of the MockUsrpRioRtFpgaTargetKind class.
        /// </summary>
        public MockUsrpRioRtFpgaTargetKind() 
            : base()
        {
        }

        /// <summary>
        /// FPGA target on USRP-2940R
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.MockUsrpRioRtFpgaTarget", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
