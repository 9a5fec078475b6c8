using System.Xml.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Migration;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Export of the <see cref="ICatalogItemExport"/> interface to add a nested Aurora to the palette.
    /// </summary>
    [ExportItemToCatalog(typeof(UsrpAuroraClipCatalogItem), AccessModifier = CatalogAccessModifier.Public)]
    public class UsrpAuroraClipCatalogItem : ICatalogItemExport<UsrpMgtClipKind>
    {
        /// <summary>
        /// Name is built from this value, and Build passes it as the clip's name. AliasName is
        /// passed separately.
        /// </summary>
        internal const string LocalName = "DualAurora";
        internal const string AliasName = "Aurora";
        /// <summary>
        /// This is the same device path as the 10GbE clip, so both clips are built against X310.
        /// </summary>
        internal const string DevicePath = "X310";

        /// <summary>
        /// Name of the USRP clip catalog item.
        /// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

        /// <inheritdoc />
        public void Build(ICatalogItemBuilder builder)
        {
            // The kind passed here is UsrpMgtClipKind.Name, which matches the interface's generic
            // argument.
            UsrpCatalogBuilderUtilities.BuildUsrpRioClips(UsrpAuroraClipCatalogItem.LocalName, AliasName, UsrpMgtClipKind.Name, DevicePath, builder);
        }
    }
}
