using System.Xml.Linq;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Migration;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemModel;
using NationalInstruments.Usrp.Resources;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Export of the <see cref="ICatalogItemExport"/> interface to add a USRP-2952R120 to the palette.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2952R120CatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2952R120CatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2952R120", "Model")]
    public class Usrp2952R120CatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// Name is built from this string, and Build passes it too. The context-help attribute
        /// repeats it as a literal, so edit both together.
        /// </summary>
        internal const string LocalName = "USRP-2952R120";

        /// <summary>
        /// Product ID of the USRP-2952R120
        /// </summary>
        public const int ProductId = 30815;

        /// <summary>
        /// Legacy Product ID of the USRP-2952R120
        /// </summary>
        public const int LegacyProductId = 30719;

        /// <summary>
        /// Name of the USRP-2952R120 catalog item.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        /// <inheritdoc />
        public void Build(ICatalogItemBuilder builder)
        {
            // This builder is shared by the 2950R120, 2952R120, 2953R120 and 2954R items. Only the
            // local name and the short-name resource differ between them.
            UsrpCatalogBuilderUtilities.BuildUsrpRio200Device(LocalName, LocalizedStrings.Usrp2952Clock200ShortName, builder);
        }
    }
}
