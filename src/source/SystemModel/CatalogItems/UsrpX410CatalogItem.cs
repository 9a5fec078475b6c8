/*
 * Registers the USRP-X410 as a catalog item typed on UsrpX400FpgaExternalDeviceKind, with
 * internals metadata for UsrpX400FpgaTargetKind. Its attributes also give a hardware identifier
 * from bus type, vendor ID and ProductId, context help, and palette and diagram icons. It names a
 * required feature toggle that the RF daughterboard item also names. Build passes the local and
 * model names to the shared 400 builder, which defines the device's contents.
 */
using System.ComponentModel.Composition;
using System.Xml.Linq;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Migration;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Export of the <see cref="ICatalogItemExport"/> interface to add a USRP-X410 to the palette.
    /// </summary>
    [ExportItemToCatalog(typeof(UsrpX410CatalogItem))]
    [WithInternalsMetadata(typeof(UsrpX400FpgaTargetKind))]
    [WithHardwareIdentifierMetadata(UsrpCatalogConstants.RioUsrpBusType, UsrpCatalogConstants.VendorId, UsrpX410CatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-X410", "Model")]
    [WithPaletteDisplayInfoMetadata(typeof(UsrpX410CatalogItem), "UsrpX410DisplayName",
        ShortNameResourceKey = "UsrpX410ShortName",
        PaletteIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/Palette_USRPRIO40x40.xml",
        SmallIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml",
        Weight = 0.4,
        ParentCategory = typeof(DesktopUsrpRioPaletteCategory))]
    [WithDiagramIconsMetadata(PartsViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml", IconViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/IconView_USRPRIO160x160.xml")]
    [PartMetadata("RequiredFeatureToggle", "NI.USRP.FeatureToggle.X410CatalogItem")]
    public class UsrpX410CatalogItem : ICatalogItemExport<UsrpX400FpgaExternalDeviceKind>
    {
        /// <summary>
        /// The item's identity: it is converted to Name and passed first to the builder.
        /// </summary>
        internal const string LocalName = "USRP-X410";

        /// <summary>
        /// Product ID of the USRP-X410.
        /// </summary>
        public const int ProductId = 39321;

        /// <summary>
        /// Name of the USRP-X410 catalog item.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        /// <summary>
        /// Model string handed to the builder; unlike the 2945 and 2955 items, no localized short
        /// name is passed.
        /// </summary>
        internal const string ModelName = "NI USRP-X410";
        
        /// <inheritdoc />
        public void Build(ICatalogItemBuilder builder)
        {
            // Only this item uses the 400 builder; the X410 daughterboard clip item separately
            // names "X410" as its device path.
            UsrpCatalogBuilderUtilities.BuildUsrpRio400Device(LocalName, ModelName, builder);
        }
    }
}
