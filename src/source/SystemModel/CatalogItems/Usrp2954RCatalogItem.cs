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
    /// Export of the <see cref="ICatalogItemExport"/> interface to add a USRP-2954R to the palette.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2954RCatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2954RCatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2954R", "Model")]
    public class Usrp2954RCatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// Name is built from this string, and Build passes it too. The context-help attribute
        /// repeats it as a literal, so edit both together.
        /// </summary>
        internal const string LocalName = "USRP-2954R";

        /// <summary>
        /// Product ID of the USRP-2954R
        /// </summary>
        public const int ProductId = 30810;

        /// <summary>
        /// Name of the USRP-2954R catalog item.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        /// <inheritdoc />
        public void Build(ICatalogItemBuilder builder)
        {
            // This builder is shared with the 2950R120, 2952R120 and 2953R120 items. Only the
            // local name and the short-name resource differ.
            UsrpCatalogBuilderUtilities.BuildUsrpRio200Device(LocalName, LocalizedStrings.Usrp2954Clock200ShortName, builder);
        }
    }
}
