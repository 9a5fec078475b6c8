/*
 * Builds one shared hardware-driver service that lists three required driver packages, each with a
 * minimum version, and registers that same instance as the IHardwareDriverService for three device
 * kinds in the USRP system-model namespace.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.Usrp.SystemModel;

namespace NationalInstruments.Usrp.SystemDiagram.Design
{  
  /// <summary>
  /// Shared creation policy gives one builder instance per composition container, and the namespace
  /// key ties it to the system-model schema rather than the diagram schema.
  /// </summary>
  [PartCreationPolicy(CreationPolicy.Shared),
  ProcessServiceBuilder(UsrpSystemModelNamespaceSchema.XmlNamespaceName)]
  public class UsrpHardwareDriverServiceBuilder : NationalInstruments.SourceModel.IProcessServiceBuilder
  {
    public void Build(IProcessServiceBuilderHelper helper)
    {

      // Each entry pairs a package name with the text users see and the lowest acceptable version.
      var usrpHardwareDriverService = new SimpleHardwareDriverService(new List<HardwareDriverPackageInfo>
      {
        HardwareDriverPackageInfo.CreateBuilder(name:"ni-usrp", displayName:"NI-USRP")
          .WithMinimumRequiredVersion("18.5.0").Build(),
        HardwareDriverPackageInfo.CreateBuilder(name:"ni-usrp-runtime-cabled-pcie-devices", displayName:"USRP RIO Runtime")
          .WithMinimumRequiredVersion("18.1.0").Build(),
        HardwareDriverPackageInfo.CreateBuilder(name:"ni-usrprio-labview-nxg-3.0.0-support", displayName:"USRP RIO Support for LabVIEW NXG 3.0")
         .WithMinimumRequiredVersion("18.5.0").Build()
      },null);

      // One service object is registered for all three kinds, so editing the package list changes
      // the requirement for every one of them.
      helper.RegisterService<IHardwareDriverService, FpgaExternalDeviceKind>(usrpHardwareDriverService);

      // The mock kind gets the same driver requirements as the real RIO RT kind below it.
      helper.RegisterService<IHardwareDriverService, MockUsrpRioRtFpgaExternalDeviceKind>(usrpHardwareDriverService);
      helper.RegisterService<IHardwareDriverService, UsrpRioRealTimeFpgaExternalDeviceKind>(usrpHardwareDriverService);

    }
  }



}
