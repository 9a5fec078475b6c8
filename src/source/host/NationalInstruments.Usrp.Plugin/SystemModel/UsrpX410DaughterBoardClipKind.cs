using NationalInstruments.SourceModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a clip that is intended to be added to a UsrpX410DaughterBoardSlotKind.
    /// </summary>
    [ExportKind(typeof(UsrpX410DaughterBoardClipKind))]
    public class UsrpX410DaughterBoardClipKind : UsrpClipKind
    {
        /// <summary>Initializes a new instance of the <see cref="UsrpX410DaughterBoardClipKind"/> class.</summary>
        public UsrpX410DaughterBoardClipKind()
            : base()
        {
        }

        /// <summary>
        /// Usrp X410 Daughter Board Clip
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpX410DaughterBoardClip", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
