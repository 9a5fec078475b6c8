using NationalInstruments.SourceModel;
using NationalInstruments.Fpga.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// A socket that can provide a connection to a Usrp Clip.
    /// </summary>
    [ExportKind(typeof(UsrpClipSocketKind))]
    public class UsrpClipSocketKind : ClipSocketKind
    {
        /// <summary>
        /// Creates a new instance of the UsrpClipSocketKind class.
        /// </summary>
        public UsrpClipSocketKind()
            : base()
        {
        }

        /// <summary>
        /// A USRP clip socket.
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpClipSocket", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
