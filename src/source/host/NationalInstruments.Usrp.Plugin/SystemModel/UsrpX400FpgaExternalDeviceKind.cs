using NationalInstruments.SourceModel;
using NationalInstruments.SystemDesigner.Editor;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a FPGA IO device on the X400 USRP, such as ADC, DAC, and UART
    /// </summary>
    [ExportKind(typeof(UsrpX400FpgaExternalDeviceKind))]
    public class UsrpX400FpgaExternalDeviceKind : DeviceKind
    {
        /// <summary>Initializes a new instance of the <see cref="UsrpX400FpgaExternalDeviceKind"/> class.</summary>
        public UsrpX400FpgaExternalDeviceKind()
            : base()
        {
        }

        /// <summary>
        /// FPGA IO Device on USRP X400
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpX400FpgaExternalDeviceKind", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
