using NationalInstruments.SourceModel;
using NationalInstruments.RealTime.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a embedded controller on a USRP device.
    /// </summary>
    [ExportKind(typeof(UsrpRioRealTimeControllerKind))]
    public class UsrpRioRealTimeControllerKind : RealTimeTargetKind
    {
        /// <summary>
        /// Creates a new instance of the UsrpRioRealTimeControllerKind class.
        /// </summary>
        public UsrpRioRealTimeControllerKind()
            : base()
        {
        }

        /// <summary>
        /// Embedded Controller on USRP
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpRioRealTimeController", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
