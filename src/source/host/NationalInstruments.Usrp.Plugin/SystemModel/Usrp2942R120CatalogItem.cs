using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using System.Xml.Linq;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Catalog item for the Usrp 2942R 120Mhz. PXIe-7966R with a 120MHz clock.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2942R120CatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2942R120CatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2942R120", "Model")]
    public class Usrp2942R120CatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// This serves as both the catalog XName local part and the builder's device name, so
        /// renaming it changes both.
        /// </summary>
        internal const string LocalName = "USRP-2942R120";
        /// <summary>
        /// USRP-2942R 200 MHz 200 MS/s base product id. Also used in Target2Targetable discovery ContentTemplate mapping
        /// in UsrpDiscoveryCreationService.cs.
        /// </summary>
        public const int ProductId = 30812;

        /// <summary>
        /// Legacy USRP-2942R 200 MHz 200 MS/s base product id for back compat with preview hardware. Do Not use. 
        /// </summary>
        public const int LegacyProductId = 30716;

        /// <summary>
        /// Derived from LocalName, so it stays in step with the string passed to Build.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        public void Build(ICatalogItemBuilder builder)
        {
            // This uses the 200 builder and the Clock200 short name. The hardware identifier
            // attribute registers only ProductId, not LegacyProductId.
            UsrpCatalogBuilderUtilities.BuildUsrpRio200Device(LocalName, Resources.LocalizedStrings.Usrp2942Clock200ShortName, builder);
        }
    }
}
