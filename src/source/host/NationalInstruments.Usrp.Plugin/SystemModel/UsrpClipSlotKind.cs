using NationalInstruments.SourceModel;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// A slot that can house Usrp Clips.
    /// </summary>
    [ExportKind(typeof(UsrpClipSlotKind))]
    public class UsrpClipSlotKind : SlotKind
    {
        /// <summary>
        /// Creates a new instance of the UsrpClipSlotKind class.
        /// </summary>
        public UsrpClipSlotKind() 
            : base()
        {
        }
        
        /// <summary>
        /// A USRP clip slot.
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpClipSlot", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
