using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.Usrp.SystemDiagram.Design;

namespace NationalInstruments.Usrp
{
   /// <summary>
   /// The palette category that holds the USRP targets.
   /// </summary>
   public class DesktopUsrpRioPaletteCategory : PaletteCategory
   {
      public override string DisplayName => UsrpPaletteConstants.UsrpTargetsDisplayName;

      public override string UniqueId => UsrpPaletteConstants.UsrpTargetsUniqueId;
   }
}
