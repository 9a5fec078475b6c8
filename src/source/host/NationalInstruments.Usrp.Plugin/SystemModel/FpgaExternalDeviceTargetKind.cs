using NationalInstruments.SourceModel;
using NationalInstruments.Fpga.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents the a PXIE/USRP FPGA target on the UDV PXIe-7974R form factor.
    /// </summary>
    [ExportKind(typeof(FpgaExternalDeviceTargetKind))]
    public class FpgaExternalDeviceTargetKind : FpgaTargetKind
    {
        /// <summary>
        /// Creates a new instance of the FpgaExternalDeviceTargetKind class.
        /// </summary>
        public FpgaExternalDeviceTargetKind() 
            : base()
        {
        }

        /// <summary>
        /// FPGA target on USRP-2940R
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.FpgaExternalDeviceTarget", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
