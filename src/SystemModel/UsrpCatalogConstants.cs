namespace NationalInstruments.Usrp.SystemModel
{
   /// <summary>
   /// Constants representing well known resources in CLIP and SPEC catalogs.
   /// </summary>
   public static class UsrpCatalogConstants
   {
      /// <summary>
      /// USRP alias name.
      /// </summary>
      public const string UsrpAliasName = "USRP";

      /// <summary>
      /// Compiled into callers as a literal, so changing it requires rebuilding every assembly that
      /// reads it.
      /// </summary>
      public const int VendorId = 4243;

      public const int RioUsrpBusType = 1;

      /// <summary>
      /// USRP-RIO alias name.
      /// </summary>
      public const string UsrpRioAliasName = "USRP-RIO";

      /// <summary>
      /// Identifies the RT-Native base license within a USRP bitfile.
      /// </summary>
      public const string RealtimeBaseLicenseID = "{F06F66D6-9CE5-4AA8-A4F4-EC2048A60F62}";
   }
}
