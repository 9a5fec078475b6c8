/*
 * Registers the USRP-2974 as a real-time controller catalog item typed on
 * UsrpRioRealTimeFpgaExternalDeviceKind. Unlike the FPGA external device items, its hardware
 * identifier attribute lists a vendor string, the model string, a numeric field, the vendor ID and
 * ProductId. Its part metadata carries a license identifier rather than a feature toggle. Build
 * passes the local name, model name and process name to the shared real-time 200 builder.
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
    /// Export of the <see cref="ICatalogItemExport"/> interface to add a USRP-2974 to the palette.
    /// </summary>
    [ExportItemToCatalog(typeof(Usrp2974CatalogItem))]
    [WithInternalsMetadata(typeof(UsrpRioRealTimeControllerKind))]
    [WithHardwareIdentifierMetadata("National Instruments", "NI USRP-2974", 6, UsrpCatalogConstants.VendorId, Usrp2974CatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-2974", "Model")]
    [WithPaletteDisplayInfoMetadata(typeof(Usrp2974CatalogItem), "Usrp2974Clock200DisplayName",
        ShortNameResourceKey = "Usrp2974Clock200ShortName",
        PaletteIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/Palette_USRPRIO40x40.xml",
        SmallIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml",
        Weight = 0.4,
        ParentCategory = typeof(DesktopUsrpRioPaletteCategory))]
    [WithDiagramIconsMetadata(PartsViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml", IconViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/IconView_USRPRIO160x160.xml")]
    [PartMetadata("LicenseIdentifier", "{F06F66D6-9CE5-4AA8-A4F4-EC2048A60F62}")]
    public class Usrp2974CatalogItem : ICatalogItemExport<UsrpRioRealTimeFpgaExternalDeviceKind>
    {
        /// <summary>
        /// Converted to Name and passed first to the builder, keeping the catalog XName and the
        /// built item on the same string.
        /// </summary>
        internal const string LocalName = "USRP-2974";

        /// <summary>
        /// Product ID of the USRP-2974
        /// </summary>
        public const int ProductId = 31131;

        /// <summary>
        /// Name of the USRP-2974 catalog item.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        /// <summary>
        /// Holds the same text as the model string in the hardware identifier attribute above; it
        /// is used only as the builder's model argument.
        /// </summary>
        internal const string ModelName = "NI USRP-2974";
        /// <summary>
        /// Label handed to the builder for the controller's process; nothing else in this class
        /// reads it.
        /// </summary>
        internal const string ProcessName = "Real-Time Controller";

        /// <inheritdoc />
        public void Build(ICatalogItemBuilder builder)
        {
            // The real-time builder takes a model and a process name, where the desktop 200
            // builders take a localized short name instead.
            UsrpCatalogBuilderUtilities.BuildUsrpRioRealTime200Device(LocalName, ModelName, ProcessName, builder);
        }
    }
}
