using NationalInstruments.SourceModel;
using NationalInstruments.SystemDesigner.Editor;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents an external FPGA device on the USRP, such as ADC, DAC, and UART
    /// </summary>
    [ExportKind(typeof(UsrpRioRealTimeFpgaExternalDeviceKind))]
    public class UsrpRioRealTimeFpgaExternalDeviceKind : DeviceKind
    {
        /// <summary>Initializes a new instance of the <see cref="UsrpRioRealTimeFpgaExternalDeviceKind"/> class.</summary>
        public UsrpRioRealTimeFpgaExternalDeviceKind()
            : base()
        {    
        }

        /// <summary>
        /// Input/Output Port
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpRioRealTimeFpgaExternalDevice", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
