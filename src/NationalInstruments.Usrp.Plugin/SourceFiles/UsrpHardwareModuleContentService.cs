/*
 * Supplies fixed display settings for the USRP hardware entries of the system diagram: RIO FPGA
 * targets, X400 FPGA targets and RIO real-time controllers. The alias and model name are both
 * shown. The alias uses 14-point text and the sub-label 9-point, with 16-unit icons inset 18 from
 * the left and 4 from the top.
 */
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.SourceModel.Design;
using NationalInstruments.SystemDesigner.SourceModel;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Restricted.Usrp.SystemDesigner.SystemDiagram.DocumentModel
{
	internal class UsrpHardwareModuleContentService : SystemHardwareContentService
	{
		/// <inheritdoc />
		public override bool ShowAlias { get { return true; } }

		/// <inheritdoc />
		public override float AliasFontSize { get { return 14; } }

		/// <inheritdoc />
		public override float SubLabelFontSize { get { return 9; } }

		/// <inheritdoc />
		public override float IconSize { get { return 16; } }

		/// <inheritdoc />
		public override float ItemHeight { get { return 28.0f; } }

		/// <inheritdoc />
		public override float BottomSpacing { get { return 6.0f; } }

		/// <inheritdoc />
		public override bool ShowModelName { get { return true; } }

		/// <inheritdoc />
		public override SMThickness IconMargin { get { return new SMThickness(18, 4, 0, 0); } }
	}
}
