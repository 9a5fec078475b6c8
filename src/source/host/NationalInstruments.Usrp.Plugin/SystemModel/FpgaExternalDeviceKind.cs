using NationalInstruments.SourceModel;
using NationalInstruments.SystemDesigner.Editor;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a FPGA IO device on the USRP, such as ADC, DAC, and UART
    /// </summary>
    [ExportKind(typeof(FpgaExternalDeviceKind))]
    public class FpgaExternalDeviceKind : DeviceKind
    {
        /// <summary>Initializes a new instance of the <see cref="FpgaExternalDeviceKind"/> class.</summary>
        public FpgaExternalDeviceKind()
            : base()
        {
        }

        /// <summary>
        /// Input/Output Port
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.FpgaExternalDevice", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
