/*
 * Registers, for each USRP process kind, the services that decide what may be placed under it and
 * which configuration commands it shows. Six target and controller kinds accept only SoftwareKind
 * children, through a software filter. Four slot and socket kinds each take one child of a single
 * kind; for UsrpClipSlotKind that child kind is the clip kind UsrpCommandContentService reads from
 * the slot's factory. Command content services, a clip definition service and a model swap
 * customization service are also bound to their kinds.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemModel;

#region UsrpTarget UI
using NationalInstruments.Usrp.SystemModel;
#endregion
#region UsrpTarget UI
using NationalInstruments.Restricted.Usrp.SystemDiagram.Design;
#endregion
#region UsrpTarget UI
using NationalInstruments.Usrp.SystemDesigner.SystemDiagram;
#endregion

namespace NationalInstruments.Restricted.Usrp.SystemModel 
{

	/// <summary>
	/// The process factory service builder for the Usrp system model.
	/// </summary>
	[PartCreationPolicy(CreationPolicy.Shared)]
	[ProcessServiceBuilder(UsrpSystemModelNamespaceSchema.XmlNamespaceName)]
	internal class UsrpProcessFactoryServiceBuilder : IProcessServiceBuilder
	{
		/// <summary>
		/// Returns a new single-item array on each call, so every registration that uses it gets
		/// its own list holding only SoftwareKind.
		/// </summary>
		static IEnumerable<KindInfo> GetUsrpAdoptableKinds(IProcessServiceBuilderHelper helper)
		{
			return new[] { helper.GetKind<SoftwareKind>() };
		}
		
		/// <summary>
		/// Builds process factory definitions for the Usrp System Model.
		/// </summary>
		/// <param name="helper">The helper used to register services.</param>
		public void Build(IProcessServiceBuilderHelper helper)
		{
            #region UsrpTarget UI
			// Pairs a TargetFactorySoftwareFilter with SoftwareKind as the only adoptable kind.
			// The next five registrations repeat this shape for the other target and controller
			// kinds.
			helper.RegisterService<IProcessFactoryService,FpgaExternalDeviceTargetKind>(
				new ProcessFactoryService(
                new TargetFactorySoftwareFilter(),
				GetUsrpAdoptableKinds(helper)));
			#endregion
            #region UsrpTarget UI
			helper.RegisterService<IProcessFactoryService,MockUsrpRioRtFpgaTargetKind>(
				new ProcessFactoryService(
                new TargetFactorySoftwareFilter(),
				GetUsrpAdoptableKinds(helper)));
			#endregion
            #region UsrpTarget UI
			helper.RegisterService<IProcessFactoryService,UsrpRioRealTimeFpgaTargetKind>(
				new ProcessFactoryService(
                new TargetFactorySoftwareFilter(),
				GetUsrpAdoptableKinds(helper)));
			#endregion
            #region UsrpTarget UI
			helper.RegisterService<IProcessFactoryService,UsrpX400FpgaTargetKind>(
				new ProcessFactoryService(
                new TargetFactorySoftwareFilter(),
				GetUsrpAdoptableKinds(helper)));
			#endregion
            #region UsrpTarget UI
			helper.RegisterService<IProcessFactoryService,MockUsrpRioRtControllerKind>(
				new ProcessFactoryService(
                new TargetFactorySoftwareFilter(),
				GetUsrpAdoptableKinds(helper)));
			#endregion

			#region UsrpTarget UI
			helper.RegisterService<IProcessFactoryService, UsrpRioRealTimeControllerKind>( 
				new ProcessFactoryService( 
				new TargetFactorySoftwareFilter(), 
				GetUsrpAdoptableKinds(helper)));
			#endregion

			#region UsrpTarget UI
			// Cardinality.One with a single adoptable kind: the daughterboard slot holds one
			// accessory. The following three slot and socket registrations use the same shape.
			helper.RegisterService<IProcessFactoryService,UsrpX410DaughterBoardSlotKind>( 
				new ProcessFactoryService( 
				Cardinality.One, 
				new List<KindInfo>() 
				{ 
					helper.GetKind<UsrpX410DaughterBoardAccessoryKind>() 
				}));
			#endregion

			#region UsrpTarget UI
			helper.RegisterService<IProcessFactoryService,UsrpX410DaughterBoardClipSocketKind>( 
				new ProcessFactoryService( 
				Cardinality.One, 
				new List<KindInfo>() 
				{ 
					helper.GetKind<UsrpX410DaughterBoardClipKind>() 
				}));
			#endregion

			#region UsrpTarget UI
			// This is the factory UsrpCommandContentService queries for a clip slot, so
			// UsrpClipKind is the kind its clip commands look for and replace.
			helper.RegisterService<IProcessFactoryService,UsrpClipSlotKind>( 
				new ProcessFactoryService( 
				Cardinality.One, 
				new List<KindInfo>() 
				{ 
					helper.GetKind<UsrpClipKind>() 
				}));
			#endregion

			#region UsrpTarget UI
			helper.RegisterService<IProcessFactoryService,UsrpMgtClipSlotKind>( 
				new ProcessFactoryService( 
				Cardinality.One, 
				new List<KindInfo>() 
				{ 
					helper.GetKind<UsrpMgtClipKind>() 
				}));
			#endregion
            #region UsrpTarget UI
			// UsrpClipDefinitionService also provides SetDefaultClockMapping, which the clip
			// command calls after instantiating a new clip.
			helper.RegisterService<IClipDefinitionService, UsrpClipKind>(
				new UsrpClipDefinitionService());
			#endregion

            #region UsrpTarget UI
			// Each registration creates its own UsrpCommandContentService; these three kinds get
			// the clip socket commands.
			helper.RegisterService<CommandContentService, FpgaExternalDeviceTargetKind>(
				new UsrpCommandContentService());
			#endregion
			#region UsrpTarget UI
			helper.RegisterService<CommandContentService, UsrpRioRealTimeFpgaTargetKind>(
				new UsrpCommandContentService());
			#endregion
            #region UsrpTarget UI
			helper.RegisterService<CommandContentService, MockUsrpRioRtFpgaExternalDeviceKind>(
				new UsrpCommandContentService());
			#endregion
			#region UsrpTarget UI
			// The real-time FPGA external device gets the RIO resource name display instead of the
			// clip commands.
			helper.RegisterService<CommandContentService, UsrpRioRealTimeFpgaExternalDeviceKind>(
				new UsrpRioResourceCommandContentService());
			#endregion
            #region UsrpTarget UI
			helper.RegisterService<ModelSwapCustomizationService, FpgaExternalDeviceKind>(
				new UsrpModelSwapCustomizationService());
			#endregion
		}
	}
}
