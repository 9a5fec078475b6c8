using NationalInstruments.SourceModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a socket on a clip that shall connect to a slot that is intended to hold UsrpX410DaughterBoardClipKinds.
    /// </summary>
    [ExportKind(typeof(UsrpX410DaughterBoardClipSocketKind))]
    public class UsrpX410DaughterBoardClipSocketKind : UsrpClipSocketKind
    {
        /// <summary>Initializes a new instance of the <see cref="UsrpX410DaughterBoardClipSocketKind"/> class.</summary>
        public UsrpX410DaughterBoardClipSocketKind()
            : base()
        {
        }

        /// <summary>
        /// Usrp X410 Daughter Board Clip Socket
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpX410DaughterBoardClipSocket", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
