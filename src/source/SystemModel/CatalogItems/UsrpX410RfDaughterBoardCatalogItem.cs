/*
 * Adds an RF daughterboard accessory to the catalog and palette, gated by the same feature toggle
 * as the USRP-X410 item. Build creates the item, gives it a root process and links it to the mock
 * daughterboard clip item through that item's Name.
 */
using System.ComponentModel.Composition;
using System.Xml.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Migration;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.Usrp.Resources;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Export of the <see cref="ICatalogItemExport"/> interface to add a USRP-X410 RF Daughterboard to the palette.
    /// </summary>
    [ExportItemToCatalog(typeof(UsrpX410RfDaughterBoardCatalogItem))]
    [WithPaletteDisplayInfoMetadata(typeof(UsrpX410RfDaughterBoardCatalogItem), "UsrpX410RfDaughterBoardDisplayName",
        Weight = 0.4,
        ParentCategory = typeof(DesktopUsrpRioPaletteCategory))]
    [PartMetadata("RequiredFeatureToggle", "NI.USRP.FeatureToggle.X410CatalogItem")]
    public class UsrpX410RfDaughterBoardCatalogItem : ICatalogItemExport<UsrpX410DaughterBoardAccessoryKind>
    {
        internal const string LocalName = "RF_Daughterboard";
        internal const string AliasName = "RF Daughterboard";

        /// <summary>
        /// Name of the RF daughterboard catalog item.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        /// <inheritdoc />
        public void Build(ICatalogItemBuilder builder)
        {
            // The catalog item must exist before a root process can be attached to it, and the
            // process must exist before the value below can be set on it.
            var catalogItem = builder.CreateCatalogItem(LocalName);
            var process = builder.CreateRootProcess(catalogItem, AliasName, UsrpX410DaughterBoardAccessoryKind.Name);
            // Records which clip the daughterboard fits by storing the clip item's XName, so
            // changing that clip's LocalName also changes this link.
            builder.SetValue(process, UsrpSymbols.CompatibleDaughterBoardClip, UsrpX400RfDaughterBoardClipCatalogItem.Name);
        }
    }
}
