/*
 * Maps USRP process kinds to the diagram services that draw, group and command them, and is
 * discovered for the USRP system model namespace. Build only registers services and keeps no state
 * of its own; the shared creation policy means one builder instance is reused. Several kinds share
 * a single service instance, and two kinds get the null hardware content service so they produce
 * no hardware entry.
 */
using System.ComponentModel.Composition;
using NationalInstruments.Common;
using NationalInstruments.Core;
using NationalInstruments.Fpga.SystemDiagram.Design;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.RealTime.SystemDiagram.Design;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemDesigner.SourceModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.Usrp.SystemDesigner.SystemManagement;
using NationalInstruments.Usrp.SystemDiagram;
using NationalInstruments.Usrp.SystemDiagram.Design;
using NationalInstruments.Usrp.SystemModel;

namespace NationalInstruments.Restricted.Usrp.SystemDesigner.SystemDiagram.DocumentModel
{
	/// <summary>
	/// A process service builder specific to the Usrp palette that registers custom services.
	/// </summary>
	[PartCreationPolicy(CreationPolicy.Shared)]
	[ProcessServiceBuilderAttribute(UsrpSystemModelNamespaceSchema.XmlNamespaceName)]
	internal class UsrpSystemDiagramServiceBuilder : IProcessServiceBuilder
	{
		/// <inheritDoc />
		public void Build(IProcessServiceBuilderHelper helper)
		{
			//Common services
			//
			// Create one clock gating command content service for all variants of the usrp targets
			var clockGatingCommandContentService = new ClockGatingCommandContentService();

			// The same clock-gating instance serves the generic FPGA external device, the mock and
			// real RIO real-time devices and the X400 device, so any state it holds is shared
			// across all four.
			helper.RegisterService<CommandContentService, FpgaExternalDeviceKind>(clockGatingCommandContentService);
			helper.RegisterService<CommandContentService, MockUsrpRioRtFpgaExternalDeviceKind>(clockGatingCommandContentService);
			helper.RegisterService<CommandContentService, UsrpRioRealTimeFpgaExternalDeviceKind>(clockGatingCommandContentService);
			helper.RegisterService<CommandContentService, UsrpX400FpgaExternalDeviceKind>(clockGatingCommandContentService);

			//Clip slot should not appear in module, so Register Null Object Service
			helper.RegisterService<ISystemHardwareContentService, FpgaExternalDeviceTargetKind>(NullSystemHardwareContentService.Instance);

			//Host USRP
			var systemHardwareChassisContentService = new SystemHardwareChassisContentService();

			// The same four device kinds that share the clock-gating command service also share
			// one chassis content service instance.
			helper.RegisterService<ISystemHardwareContentService, FpgaExternalDeviceKind>(
				systemHardwareChassisContentService);
			helper.RegisterService<ISystemHardwareContentService, MockUsrpRioRtFpgaExternalDeviceKind>(
				systemHardwareChassisContentService);
			helper.RegisterService<ISystemHardwareContentService, UsrpRioRealTimeFpgaExternalDeviceKind>(
				systemHardwareChassisContentService);
			helper.RegisterService<ISystemHardwareContentService, UsrpX400FpgaExternalDeviceKind>(
				systemHardwareChassisContentService);

			// X410 daughter-board accessories get their own module-resource content service rather
			// than the chassis one.
			helper.RegisterService<ISystemHardwareContentService, UsrpX410DaughterBoardAccessoryKind>(
				new SystemHardwareModuleResourceContentService());

			//To support document menus and in the tabview service
			helper.RegisterService<ISystemDocumentIconService, UsrpRioRealTimeFpgaTargetKind>(
				new UsrpIconService(
					UsrpSystemDiagramDisplayConstants.UsrpFpgaTargetPartsViewIcon));
			helper.RegisterService<ISystemDocumentIconService, UsrpRioRealTimeControllerKind>(
				new UsrpIconService(
					UsrpSystemDiagramDisplayConstants.UsrpRtControllerPartsViewIcon));
			// The X400 FPGA target reuses the RIO FPGA target's parts-view icon.
			helper.RegisterService<ISystemDocumentIconService, UsrpX400FpgaTargetKind>(
				new UsrpIconService(
					UsrpSystemDiagramDisplayConstants.UsrpFpgaTargetPartsViewIcon));

			// Each SCT content service is created for the kind it is registered under, fetched
			// from the helper, so the three instances are not interchangeable.
			helper.RegisterService<ISystemDocumentSctContentService, UsrpRioRealTimeFpgaTargetKind>(
				UsrpRealTimeHardwareSctContentService.Create(helper.GetKind<UsrpRioRealTimeFpgaTargetKind>()));
			helper.RegisterService<ISystemDocumentSctContentService, UsrpRioRealTimeControllerKind>(
				UsrpRealTimeHardwareSctContentService.Create(helper.GetKind<UsrpRioRealTimeControllerKind>()));
			helper.RegisterService<ISystemDocumentSctContentService, UsrpX400FpgaTargetKind>(
				UsrpRealTimeHardwareSctContentService.Create(helper.GetKind<UsrpX400FpgaTargetKind>()));

			//Target system model specific services
			helper.RegisterService<ISystemHardwareGroupService, MockUsrpRioRtFpgaTargetKind>(new SystemHardwareGroupService(SystemHardwareConstants.DefaultSystemHardwareGroup));

			//USRP RIO
			helper.RegisterService<ISystemHardwareContentService, UsrpRioRealTimeFpgaTargetKind>(
				new UsrpHardwareModuleContentService());
			// RIO and X400 FPGA targets, like the mock FPGA target above, are placed in the
			// default hardware group.
			helper.RegisterService<ISystemHardwareGroupService, UsrpRioRealTimeFpgaTargetKind>(
				new SystemHardwareGroupService(SystemHardwareConstants.DefaultSystemHardwareGroup));

			//USRP X400
			helper.RegisterService<ISystemHardwareContentService, UsrpX400FpgaTargetKind>(
				new UsrpHardwareModuleContentService());
			helper.RegisterService<ISystemHardwareGroupService, UsrpX400FpgaTargetKind>(
				new SystemHardwareGroupService(SystemHardwareConstants.DefaultSystemHardwareGroup));

			// Mock controllers use the generic module content service and the prototype real-time
			// command service, while the real controller below uses the USRP module layout.
			helper.RegisterService<ISystemHardwareContentService, MockUsrpRioRtControllerKind>(
				new SystemHardwareModuleContentService());
			helper.RegisterService<CommandContentService, MockUsrpRioRtControllerKind>(new PrototypeRealTimeTargetCommandContentService());

			helper.RegisterService<ISystemHardwareContentService, UsrpRioRealTimeControllerKind>(
				new UsrpHardwareModuleContentService());

			// Clip slots get the null service, like FpgaExternalDeviceTargetKind above, so they
			// produce no hardware entry.
			helper.RegisterService<ISystemHardwareContentService, UsrpClipSlotKind>(NullSystemHardwareContentService.Instance);

			// System API resource changes are hooked up only for the RIO real-time FPGA target
			// kind.
			helper.RegisterSystemApiResourceChangeService<UsrpRioRealTimeFpgaTargetKind>(new UsrpSystemApiModificationProcessService());
		}
	}
}
