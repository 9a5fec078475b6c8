using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;
using System.Collections.Generic;
using System.Xml.Linq;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Catalog item for the Usrp 2940R. PXIe-7964R.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2940RCatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2940RCatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2940R", "Model")]
    public class Usrp2940RCatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// This serves as both the catalog XName local part and the builder's device name, so
        /// renaming it changes both.
        /// </summary>
        internal const string LocalName = "USRP-2940R";
        /// <summary>
        /// USRP-2940R 120 MHz 10 MS/s base product id. Also used in Target2Targetable discovery ContentTemplate mapping
        /// in UsrpDiscoveryCreationService.cs.
        /// </summary>
        public const int ProductId = 30803;

        /// <summary>
        /// Legacy USRP-2940R 120 MHz 10 MS/s base product id for back compat with preview hardware. Do Not use. 
        /// </summary>
        public const int LegacyProductId = 30507;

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
            // This uses the 120 builder with the plain 2940 short name.
            UsrpCatalogBuilderUtilities.BuildUsrpRio120Device(LocalName, Resources.LocalizedStrings.Usrp2940ShortName, builder);
        }
    }
}
