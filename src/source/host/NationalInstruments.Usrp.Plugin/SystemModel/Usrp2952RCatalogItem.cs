using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using System.Xml.Linq;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Catalog item for the Usrp 2952R. PXIe-7969R.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2952RCatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2952RCatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2952R", "Model")]
    public class Usrp2952RCatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// This serves as both the catalog XName local part and the builder's device name, so
        /// renaming it changes both.
        /// </summary>
        internal const string LocalName = "USRP-2952R";
        /// <summary>
        /// USRP-2952R 120 MHz 100 MS/s base product id. Also used in Target2Targetable discovery ContentTemplate mapping
        /// in UsrpDiscoveryCreationService.cs.
        /// </summary>
        public const int ProductId = 30808;

        /// <summary>
        /// Legacy USRP-2952R 120 MHz 10 MS/s base product id for back compat with preview hardware. Do Not use. 
        /// </summary>
        public const int LegacyProductId = 30512;

        /// <summary>
        /// Derived from LocalName, so it stays in step with the string passed to Build.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        public void Build(ICatalogItemBuilder builder)
        {
            // This uses the 120 builder with the plain 2952 short name. The hardware identifier
            // attribute registers only ProductId.
            UsrpCatalogBuilderUtilities.BuildUsrpRio120Device(LocalName, Resources.LocalizedStrings.Usrp2952ShortName, builder);
        }
    }
}
