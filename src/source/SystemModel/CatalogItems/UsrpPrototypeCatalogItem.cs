/*
 * Registers a prototype USRP device in the catalog, built on MockUsrpRioRtFpgaExternalDeviceKind
 * and tagged with prototype code readiness metadata. Its attributes give a hardware identifier
 * containing ProductId, context help, and palette and diagram icons, but no internals metadata,
 * which the other device items here carry. Build calls the mock real-time 200 builder with a model
 * name and a process name, following the same shape as the USRP-2974 item.
 */
using System.ComponentModel.Composition;
using System.Xml.Linq;
using NationalInstruments.Core;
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
    /// Export of the <see cref="ICatalogItemExport"/> interface to add a USRP-Prototype to the palette.
    /// </summary>
    [ExportItemToCatalog(typeof(UsrpPrototypeCatalogItem))]
    [WithHardwareIdentifierMetadata("National Instruments", "USRP-Prototype", 6, UsrpCatalogConstants.VendorId, UsrpPrototypeCatalogItem.ProductId)]
    [WithContextHelpMetadata("USRP-Prototype", "Model")]
    [WithPaletteDisplayInfoMetadata(typeof(UsrpPrototypeCatalogItem), "UsrpPrototypeClock200DisplayName",
        ShortNameResourceKey = "UsrpPrototypeClock200ShortName",
        PaletteIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/Palette_USRPRIO40x40.xml",
        SmallIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml",
        Weight = 0.4,
        ParentCategory = typeof(DesktopUsrpRioPaletteCategory))]
    [WithDiagramIconsMetadata(PartsViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml", IconViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/IconView_USRPRIO160x160.xml")]
    [PartMetadata("CodeReadiness", CodeReadiness.Prototype)]
    public class UsrpPrototypeCatalogItem : ICatalogItemExport<MockUsrpRioRtFpgaExternalDeviceKind>
    {
        /// <summary>
        /// Converted to Name through GetUsrpCatalogXName; Build does not pass this constant but
        /// ModelName, whose text is identical.
        /// </summary>
        internal const string LocalName = "USRP-Prototype";

        /// <summary>
        /// Product ID of the USRP-Prototype
        /// </summary>
        public const int ProductId = 31039;

        /// <summary>
        /// Name of the USRP-Prototype catalog item.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        /// <summary>
        /// Passed as both the first and second builder argument. Because it equals LocalName, the
        /// built item and Name both refer to the same string.
        /// </summary>
        internal const string ModelName = "USRP-Prototype";
        /// <summary>
        /// Process label handed to the builder, in the same argument position as the USRP-2974
        /// item's ProcessName.
        /// </summary>
        internal const string ProcessName = "Xilinx Zynq Controller";

        /// <inheritdoc />
        public void Build(ICatalogItemBuilder builder)
        {
            // Calls the mock builder rather than BuildUsrpRioRealTime200Device, matching the mock
            // kind named on the export.
            UsrpCatalogBuilderUtilities.BuildMockUsrpRioRealTime200Device(ModelName, ModelName, ProcessName, builder);
        }
    }
}
