using System.Xml.Linq;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Migration;

namespace NationalInstruments.Usrp.SystemModel
{
	/// <summary>
	/// Export of the <see cref="ICatalogItemExport"/> interface to add a carrier clip to the catalog.
	/// </summary>
	[ExportItemToCatalog(typeof(UsrpX400RfDaughterBoardClipCatalogItem), AccessModifier = CatalogAccessModifier.Public)]
	public class UsrpX400RfDaughterBoardClipCatalogItem : ICatalogItemExport<UsrpX410DaughterBoardClipKind>
	{
		/// <summary>
		/// UsrpX410RfDaughterBoardCatalogItem stores the Name built from this value as its
		/// CompatibleDaughterBoardClip, so renaming it moves that link.
		/// </summary>
		internal const string LocalName = "mock_daughterboard";
        internal const string AliasName = "Mock Daughterboard";
        /// <summary>
        /// Builds against X410, unlike the X310 path used by the Aurora and 10GbE clips.
        /// </summary>
        internal const string DevicePath = "X410";

        /// <summary>
		/// Name of the USRP clip catalog item.
		/// </summary>
        public static readonly XName Name = UsrpCatalogBuilderUtilities.GetUsrpCatalogXName(LocalName);

		/// <inheritdoc />
		public void Build(ICatalogItemBuilder builder)
        {
			// The kind passed here is UsrpX410DaughterBoardClipKind.Name, which matches the
			// interface's generic argument.
			UsrpCatalogBuilderUtilities.BuildUsrpRioClips(UsrpX400RfDaughterBoardClipCatalogItem.LocalName, AliasName, UsrpX410DaughterBoardClipKind.Name, DevicePath, builder);
		}
	}
}
