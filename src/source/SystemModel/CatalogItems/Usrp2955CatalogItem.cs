/*
 * Registers the USRP-2955 as a catalog item. Its attributes carry the hardware identity built from
 * bus type, vendor ID and ProductId, a context help key, and palette and diagram icon metadata
 * under the desktop USRP RIO category. It also names a required feature toggle that is the same
 * string the USRP-2945 item uses. Build passes the local name and the localized short name to the
 * shared TwinRx 200 builder, which creates the item's contents.
 */
using System.ComponentModel.Composition;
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
    /// Export of the <see cref="ICatalogItemExport"/> interface to add a USRP-2955 to the palette.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2955CatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2955CatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2955", "Model")]
    [WithPaletteDisplayInfoMetadata(typeof(Usrp2955CatalogItem), "Usrp2955Clock200DisplayName",
        ShortNameResourceKey = "Usrp2955Clock200ShortName",
        PaletteIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/Palette_USRPRIO40x40.xml",
        SmallIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml",
        Weight = 0.4,
        ParentCategory = typeof(DesktopUsrpRioPaletteCategory))]
    [WithDiagramIconsMetadata(PartsViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml", IconViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/IconView_USRPRIO160x160.xml")]
    [PartMetadata("RequiredFeatureToggle", "NI.USRP.FeatureToggle.TwinRxCatalogItem")]
    public class Usrp2955CatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// The single source of the item's identity: it is converted to Name through
        /// GetUsrpCatalogXName and is also passed to the builder, so the two stay in step when it
        /// changes.
        /// </summary>
        internal const string LocalName = "USRP-2955";

        /// <summary>
        /// Product ID of the USRP-2955
        /// </summary>
        public const int ProductId = 30960;

        /// <summary>
        /// Name of the USRP-2955 catalog item.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        /// <inheritdoc />
        public void Build(ICatalogItemBuilder builder)
        {
            // Same builder call as the USRP-2945 item, so any difference between the two built
            // devices comes only from the name and the localized short name passed here.
            UsrpCatalogBuilderUtilities.BuildUsrpRio200TwinRxDevice(LocalName, LocalizedStrings.Usrp2955Clock200ShortName, builder);
        }
    }
}
