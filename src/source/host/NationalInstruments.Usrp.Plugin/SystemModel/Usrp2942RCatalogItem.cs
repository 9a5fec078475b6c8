using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using System.Collections.Generic;
using System.Xml.Linq;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Catalog item for the Usrp 2942R. PXIe-7966R.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2942RCatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2942RCatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2942R", "Model")]
    public class Usrp2942RCatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// This serves as both the catalog XName local part and the builder's device name, so
        /// renaming it changes both.
        /// </summary>
        internal const string LocalName = "USRP-2942R";
        /// <summary>
        /// USRP-2942R 120 MHz 100 MS/s base product id. Also used in Target2Targetable discovery ContentTemplate mapping
        /// in UsrpDiscoveryCreationService.cs.
        /// </summary>
        public const int ProductId = 30804;

        /// <summary>
        /// Legacy USRP-2942R 120 MHz 10 MS/s base product id for back compat with preview hardware. Do Not use. 
        /// </summary>
        public const int LegacyProductId = 30508;

        /// <summary>
        /// Derived from LocalName, so it stays in step with the string passed to Build.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        /// <summary>
        /// The legacy id comes first, then the current one. The attribute above registers only
        /// ProductId, so this collection is where both ids appear together.
        /// </summary>
        public static readonly IReadOnlyCollection<int> ProductIds = new[] { LegacyProductId, ProductId };

        public void Build(ICatalogItemBuilder builder)
        {
            // This uses the 120 builder with the plain 2942 short name.
            UsrpCatalogBuilderUtilities.BuildUsrpRio120Device(LocalName, Resources.LocalizedStrings.Usrp2942ShortName, builder);
        }
    }
}
