using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using System.Xml.Linq;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Catalog item for the Usrp 2953R. PXIe-7970R.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2953RCatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2953RCatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2953R", "Model")]
    public class Usrp2953RCatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// This serves as both the catalog XName local part and the builder's device name, so
        /// renaming it changes both.
        /// </summary>
        internal const string LocalName = "USRP-2953R";
        /// <summary>
        /// USRP-2953R 120 MHz 100 MS/s base product id. Also used in Target2Targetable discovery ContentTemplate mapping
        /// in UsrpDiscoveryCreationService.cs.
        /// </summary>
        public const int ProductId = 30809;

        /// <summary>
        /// Legacy USRP-2953R 120 MHz 10 MS/s base product id for back compat with preview hardware. Do Not use. 
        /// </summary>
        public const int LegacyProductId = 30513;

        /// <summary>
        /// Derived from LocalName, so it stays in step with the string passed to Build.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        public void Build(ICatalogItemBuilder builder)
        {
            // This uses the 120 builder with the plain 2953 short name. The hardware identifier
            // attribute registers only ProductId.
            UsrpCatalogBuilderUtilities.BuildUsrpRio120Device(LocalName, Resources.LocalizedStrings.Usrp2953ShortName, builder);
        }
    }
}
