/*
 * Exports a string resource provider for the dictionary named by
 * UsrpSystemDiagramErrorMessage.ResourceDictionaryName, so message keys in it resolve through the
 * compiler-errors resource manager.
 */
using NationalInstruments.CommonModel;
using NationalInstruments.Usrp.SystemDesigner.SystemDiagram.Resources;
using System;
using System.ComponentModel.Composition;

namespace NationalInstruments.Compiler
{
    [Export(typeof(IStringResourceProvider))]
    [ExportMetadata("ResourceDictionary", UsrpSystemDiagramErrorMessage.ResourceDictionaryName)]
    sealed public class UsrpSystemDiagramUserMessages : IStringResourceProvider
    {
        public System.Resources.ResourceManager Descriptions
        {
            get { return UsrpSystemDiagramCompilerErrors.ResourceManager; }
        }

        /// <summary>
        /// Null here and in AttributeValuesTranslator means no attribute titles or value
        /// translation are supplied.
        /// </summary>
        public System.Resources.ResourceManager AttributeTitles
        {
            get { return null; }
        }

        public Func<string, object, string> AttributeValuesTranslator
        {
            get { return null; }
        }
    }
}
