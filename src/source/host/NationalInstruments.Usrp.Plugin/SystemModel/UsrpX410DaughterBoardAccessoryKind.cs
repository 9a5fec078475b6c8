using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Represents an X410 daughter board accessory.
    /// </summary>
    [ExportKind(typeof(UsrpX410DaughterBoardAccessoryKind))]
    public class UsrpX410DaughterBoardAccessoryKind : AccessoryKind
    {
        /// <summary>Initializes a new instance of the <see cref="UsrpX410DaughterBoardAccessoryKind"/> class.</summary>
        public UsrpX410DaughterBoardAccessoryKind()
            : base()
        {
        }
        /// <summary>
        /// USRP X410 Daughter Board Accessory
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpX400DaughterBoardAccessory", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
