namespace NationalInstruments.Usrp.SystemModel
{
   /// <summary>
   /// Constants of the USRP system model.
   /// </summary>
   public static class UsrpSystemModelConstants
   {
      /// <summary>
      /// The namespace URI of the USRP system model, which the USRP kinds live in.
      /// </summary>
      public const string ModelNamespaceUri = UsrpSystemModelNamespaceSchema.XmlNamespaceName;
   }
}
