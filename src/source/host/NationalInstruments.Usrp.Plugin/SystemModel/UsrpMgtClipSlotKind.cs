using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a slot that is intended to hold UsrpMgtClipKinds.
    /// </summary>
    [ExportKind(typeof(UsrpMgtClipSlotKind))]
    public class UsrpMgtClipSlotKind : UsrpClipSlotKind
    {
        /// <summary>Initializes a new instance of the <see cref="UsrpMgtClipSlotKind"/> class.</summary>
        public UsrpMgtClipSlotKind()
            : base()
        {
        }

        /// <summary>
        /// Usrp Mgt Clip Slot
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpMgtClipSlot", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
