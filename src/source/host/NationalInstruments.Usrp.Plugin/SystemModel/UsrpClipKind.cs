using NationalInstruments.SourceModel;
using NationalInstruments.Fpga.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// The container for the Usrp Clips.
    /// </summary>
    [ExportKind(typeof(UsrpClipKind))]
    public class UsrpClipKind : SocketedClipKind
    {
        /// <summary>
        /// Creates a new instance of the UsrpClipKind class.
        /// </summary>
        public UsrpClipKind() 
            : base()
        {
        }

        /// <summary>
        /// A USRP clip.
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpClip", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
