/*
 * Declares two USRP feature toggles, for the X410 and TwinRx catalog items, each exposed under the
 * "USRP" category with a description. Their ids are FeaturePrefix plus the item name, for example
 * "NI.USRP.FeatureToggle.X410CatalogItem".
 */
using System.ComponentModel.Composition;
using NationalInstruments.Core;

namespace NationalInstruments.FeatureToggles
{
    /// <summary>
    /// This class defines the USRP feature toggles.
    /// </summary>
    [ExportFeatureToggles]
    [ExposeFeatureToggle(UsrpCategory, X410CatalogItemDescription, X410CatalogItem)]
    [ExposeFeatureToggle(UsrpCategory, TwinRxCatalogItemDescription, TwinRxCatalogItem)]
    public sealed class UsrpFeatureToggles : FeatureTogglesProvider<UsrpFeatureToggles>
    {
        private const string FeaturePrefix = "NI.USRP.FeatureToggle.";
        private const string UsrpCategory = "USRP";
        private const string X410CatalogItemDescription = "Enable X410 Catalog Item";
        private const string TwinRxCatalogItemDescription = "Enable TwinRx Catalog Item";

        /// <summary>
        /// As const concatenations these ids are compile-time constants, which lets the class
        /// attributes above use them.
        /// </summary>
        public const string X410CatalogItem = FeaturePrefix + "X410CatalogItem";
        public const string TwinRxCatalogItem = FeaturePrefix + "TwinRxCatalogItem";
    }
}
