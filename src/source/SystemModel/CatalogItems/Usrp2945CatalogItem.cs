/*
 * Registers the USRP-2945 as a catalog item. Its attributes supply its hardware identity (bus
 * type, vendor ID and ProductId), palette display resource keys, icon paths, the desktop USRP RIO
 * parent category and a required feature toggle. Build hands everything structural to the shared
 * TwinRx 200 device builder, passing only the local name and the localized short name. The
 * device's actual contents are therefore defined in that builder, not here.
 */
using System.ComponentModel.Composition;
using System.Xml.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Migration;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemModel;
using NationalInstruments.Usrp.Resources;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Export of the <see cref="ICatalogItemExport"/> interface to add a USRP-2945 to the palette.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2945CatalogItem))]
    [WithInternalsMetadata(typeof(FpgaExternalDeviceTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, Usrp2945CatalogItem.ProductId)]
    [WithPaletteDisplayInfoMetadata(typeof(Usrp2945CatalogItem), "Usrp2945Clock200DisplayName",
        ShortNameResourceKey = "Usrp2945Clock200ShortName",
        PaletteIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/Palette_USRPRIO40x40.xml",
        SmallIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml",
        Weight = 0.4,
        ParentCategory = typeof(DesktopUsrpRioPaletteCategory))]
    [WithDiagramIconsMetadata(PartsViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml", IconViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/IconView_USRPRIO160x160.xml")]
    [PartMetadata("RequiredFeatureToggle", "NI.USRP.FeatureToggle.TwinRxCatalogItem")]
    public class Usrp2945CatalogItem : ICatalogItemExport<FpgaExternalDeviceKind>
    {
        /// <summary>
        /// Feeds both the static Name, through GetUsrpCatalogXName, and the builder call, so
        /// changing it renames the catalog item and its XName together.
        /// </summary>
        internal const string LocalName = "USRP-2945";

        /// <summary>
        /// Product ID of the USRP-2945
        /// </summary>
        public const int ProductId = 30959;

        /// <summary>
        /// Name of the USRP-2945 catalog item.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        /// <inheritdoc />
        public void Build(ICatalogItemBuilder builder)
        {
            // Uses the TwinRx variant of the 200 builder, as the USRP-2955 item does, while the
            // R120 and 2954R items call BuildUsrpRio200Device instead.
            UsrpCatalogBuilderUtilities.BuildUsrpRio200TwinRxDevice(LocalName,LocalizedStrings.Usrp2945Clock200ShortName, builder);
        }
    }
}
