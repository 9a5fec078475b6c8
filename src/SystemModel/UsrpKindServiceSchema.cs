namespace NationalInstruments.Usrp.SystemModel
{
   /// <summary>
   /// The schema of the USRP kinds, for the services registered for them.
   /// </summary>
   public static class UsrpKindServiceSchema
   {
      /// <summary>
      /// The namespace the USRP kinds live in.
      /// </summary>
      public const string UsrpKindServiceSchemaNamespace = UsrpSystemModelNamespaceSchema.XmlNamespaceName;
   }
}
