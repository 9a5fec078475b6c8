using NationalInstruments.SourceModel;
using NationalInstruments.RealTime.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a USRP-2940R target on the UDV PXIe-7974R form factor.
    /// </summary>
    [ExportKind(typeof(MockUsrpRioRtControllerKind))]
    public class MockUsrpRioRtControllerKind : RealTimeTargetKind
    {
        /// <summary>
        /// Creates a new instance of the MockUsrpRioRtControllerKind class.
        /// </summary>
        public MockUsrpRioRtControllerKind() 
            : base()
        {
        }

        /// <summary>
        /// Embedded Controller on USRP-2940R
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.MockUsrpRioRtController", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
