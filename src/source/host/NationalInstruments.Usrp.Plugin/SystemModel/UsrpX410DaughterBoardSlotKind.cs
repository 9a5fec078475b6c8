using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents a slot that is intended to hold UsrpX410DaughterBoardClipKinds.
    /// </summary>
    [ExportKind(typeof(UsrpX410DaughterBoardSlotKind))]
    public class UsrpX410DaughterBoardSlotKind : SlotKind
    {
        /// <summary>Initializes a new instance of the <see cref="UsrpX410DaughterBoardSlotKind"/> class.</summary>
        public UsrpX410DaughterBoardSlotKind()
            : base()
        {
        }

        /// <summary>
        /// Usrp X410 Daughter Board Slot
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpX410DaughterBoardSlot", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
