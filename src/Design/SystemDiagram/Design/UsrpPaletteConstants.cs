/*
 * Holds the display name and the unique identifier string for the USRP targets palette category.
 */
namespace NationalInstruments.Usrp.SystemDiagram.Design
{
   public static class UsrpPaletteConstants
   {
      public const string UsrpTargetsDisplayName = "USRP Targets";

      public const string UsrpTargetsUniqueId = @"{http://www.ni.com/SystemDesigner/Usrp/SystemDiagram}USRP_Targets";
   }
}
