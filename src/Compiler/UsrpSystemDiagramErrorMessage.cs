using NationalInstruments.SourceModel;
using System;
using System.Linq;
using System.ComponentModel.Composition;

namespace NationalInstruments.Compiler
{
    /// <summary>
    /// This class defines a set of User Messages used on the USRP System Diagram.
    /// </summary>
    public static class UsrpSystemDiagramErrorMessage
    {
        /// <summary>
        /// This is the name of the resx file to retrieve string resources from.
        /// </summary>
        public const String ResourceDictionaryName = "UsrpSystemDiagramErrors";

        /// <summary>
        /// This is a deprecated target user message
        /// </summary>
        public readonly static MessageDescriptor Deprecated120ATarget = CreateMessageDescriptor("Error000Deprecated120ATarget");

        /// <summary>
        /// Every descriptor is bound to ResourceDictionaryName, so each message key must exist in
        /// that resource set, the one the exported string resource provider serves under this name.
        /// </summary>
        private static MessageDescriptor CreateMessageDescriptor(string messageKey)
        {
            return new MessageDescriptor(ResourceDictionaryName, messageKey);
        }

    }
}
