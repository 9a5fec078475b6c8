using NationalInstruments.SourceModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a clip that is intended to be added to a UsrpMgtClipSlotKind.
    /// </summary>
    [ExportKind(typeof(UsrpMgtClipKind))]
    public class UsrpMgtClipKind : UsrpClipKind
    {
        /// <summary>Initializes a new instance of the <see cref="UsrpMgtClipKind"/> class.</summary>
        public UsrpMgtClipKind()
            : base()
        {
        }

        /// <summary>
        /// Usrp Mgt Clip
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpMgtClip", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
