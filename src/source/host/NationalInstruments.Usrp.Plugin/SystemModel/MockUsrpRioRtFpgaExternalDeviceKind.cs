using NationalInstruments.SourceModel;
using NationalInstruments.SystemDesigner.Editor;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a MockUsrpRioRtFpgaExternalDeviceKind on the USRP
    /// </summary>    
    [ExportKind(typeof(MockUsrpRioRtFpgaExternalDeviceKind))]
    public class MockUsrpRioRtFpgaExternalDeviceKind : DeviceKind
    {
        /// <summary>Initializes a new instance of the <see cref="MockUsrpRioRtFpgaExternalDeviceKind"/> class.</summary>
        public MockUsrpRioRtFpgaExternalDeviceKind()
            : base()
        {
        }

        /// <summary>
        /// Input/Output Port
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.MockUsrpRioRtFpgaExternalDevice", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");    }
}
