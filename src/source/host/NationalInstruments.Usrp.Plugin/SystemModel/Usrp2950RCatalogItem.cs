using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using System.Xml.Linq;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Catalog item for the Usrp 2950R. PXIe-7968R.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2950RCatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2950RCatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2950R", "Model")]
    public class Usrp2950RCatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// This serves as both the catalog XName local part and the builder's device name, so
        /// renaming it changes both.
        /// </summary>
        internal const string LocalName = "USRP-2950R";
        /// <summary>
        /// USRP-2950R 120 MHz 100 MS/s base product id. Also used in Target2Targetable discovery ContentTemplate mapping
        /// in UsrpDiscoveryCreationService.cs.
        /// </summary>
        public const int ProductId = 30807;

        /// <summary>
        /// Legacy USRP-2950R 120 MHz 10 MS/s base product id for back compat with preview hardware. Do Not use. 
        /// </summary>
        public const int LegacyProductId = 30511;

        /// <summary>
        /// Derived from LocalName, so it stays in step with the string passed to Build.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        public void Build(ICatalogItemBuilder builder)
        {
            // This uses the 120 builder with the plain 2950 short name. The hardware identifier
            // attribute registers only ProductId.
            UsrpCatalogBuilderUtilities.BuildUsrpRio120Device(LocalName, Resources.LocalizedStrings.Usrp2950ShortName, builder);
        }
    }
}
