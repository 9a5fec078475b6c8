/*
 * Registers the USRP-2944R as a catalog item for FpgaExternalDeviceKind. Its attributes link it to
 * FpgaExternalDeviceTargetKind internals, a hardware identifier made from the shared RIO bus type,
 * vendor id and ProductId, and a context help key. Build passes all construction to the shared 200
 * device builder.
 */
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using System.Xml.Linq;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Catalog item for the Usrp 2944R. PXIe-5840R.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2944RCatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2944RCatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2944R", "Model")]
    public class Usrp2944RCatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// LocalName keys both the catalog XName and the Build call, so both use the same string.
        /// </summary>
        internal const string LocalName = "USRP-2944R";
        /// <summary>
        /// USRP-2944R base product id. Also used in Target2Targetable discovery ContentTemplate mapping
        /// in UsrpDiscoveryCreationService.cs.
        /// </summary>
        public const int ProductId = 30806;

        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        public void Build(ICatalogItemBuilder builder)
        {
            // Uses the 200 builder with the Clock200 short name, not the 120 builder.
            UsrpCatalogBuilderUtilities.BuildUsrpRio200Device(LocalName, Resources.LocalizedStrings.Usrp2944Clock200ShortName, builder);
        }
    }
}
