using NationalInstruments.SourceModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a socket on a clip that shall connect to a slot that is intended to hold UsrpMgtClipKinds.
    /// </summary>
    [ExportKind(typeof(UsrpMgtClipSocketKind))]
    public class UsrpMgtClipSocketKind : UsrpClipSocketKind
    {
        /// <summary>Initializes a new instance of the <see cref="UsrpMgtClipSocketKind"/> class.</summary>
        public UsrpMgtClipSocketKind()
            : base()
        {
        }

        /// <summary>
        /// Usrp Mgt Clip Socket
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpMgtClipSocket", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
