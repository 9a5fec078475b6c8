using System.ComponentModel.Composition;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Merge;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemModel;
using NationalInstruments.SystemModel.SourceModel;
using NationalInstruments.Usrp.SystemModel;
using NationalInstruments.SystemDiagram.Design;

namespace NationalInstruments.Usrp.SystemDiagram.Design
{
  /// <summary>
  /// Shared part, built once for the USRP system model namespace, so every kind in that namespace
  /// gets these context help registrations.
  /// </summary>
  [PartCreationPolicy(CreationPolicy.Shared),ProcessServiceBuilder(NationalInstruments.Usrp.SystemModel.UsrpSystemModelNamespaceSchema.XmlNamespaceName)]
  internal class UsrpContextHelpServiceBuilder: IProcessServiceBuilder
  {
    /// <summary>
    /// Each registration pairs a kind, optionally constrained to a parent target kind, with two
    /// lambdas: one taking the domain and content, one taking only the content.
    /// </summary>
    public void Build(IProcessServiceBuilderHelper helper)
    {
      // The base device kind and each child device kind get their own registration with the same
      // lambdas; a new child device kind needs a line of its own here.
      ContextHelpService.RegisterContextHelpService<FpgaExternalDeviceKind>(helper,
           new ContextHelpProcessService((domain, content) => content.Name, content => "Model"));
      //Register on Usrp RIO child kind models
      ContextHelpService.RegisterContextHelpService<UsrpRioRealTimeFpgaExternalDeviceKind>(helper,
          new ContextHelpProcessService((domain, content) => content.Name, content => "Model"));
      //Register on Usrp X400 child kind models
      ContextHelpService.RegisterContextHelpService<UsrpX400FpgaExternalDeviceKind>(helper,
          new ContextHelpProcessService((domain, content) => content.Name, content => "Model"));

      //Register on Clock Kinds (where the clock is a child of the UsrpRio)
      ContextHelpService.RegisterContextHelpService<ClockKind, FpgaExternalDeviceTargetKind>(helper,
          new ContextHelpProcessService((domain, content) => "USRP.SD",
                                        content =>
                                          {
                                            // Clock registrations repeat once per parent target
                                            // kind; keep the three copies identical.
                                            string alias;
                                            // The default alias is preferred over the name, e.g.
                                            // alias "A" gives "Clock.A"; with no alias value, a
                                            // clock named "C" gives "Clock.C".
                                            return "Clock." + (content.TryGetValue(Symbols.DefaultAliasName,out alias)? alias : content.Name) ;
                                          }));
      //Register on Clock Kinds (where the clock is a child of the Usrp Rio RT FPGA)
      ContextHelpService.RegisterContextHelpService<ClockKind, UsrpRioRealTimeFpgaTargetKind>(helper,
          new ContextHelpProcessService((domain, content) => "USRP.SD",
                                        content =>
                                          {
                                            // Same as the clock under the external device target;
                                            // keep it in step with that copy.
                                            string alias;
                                            // Alias first, name as fallback, as in the other clock
                                            // registrations.
                                            return "Clock." + (content.TryGetValue(Symbols.DefaultAliasName,out alias)? alias : content.Name) ;
                                          }));
      //Register on Clock Kinds (where the clock is a child of the Usrp X400 RT FPGA)
      ContextHelpService.RegisterContextHelpService<ClockKind, UsrpX400FpgaTargetKind>(helper,
          new ContextHelpProcessService((domain, content) => "USRP.SD",
                                        content =>
                                          {
                                            // Same clock lookup as above, constrained to the X400
                                            // FPGA target parent.
                                            string alias;
                                            // Alias first, name as fallback, as in the other clock
                                            // registrations.
                                            return "Clock." + (content.TryGetValue(Symbols.DefaultAliasName,out alias)? alias : content.Name) ;
                                          }));


      //Register on IO Port Kinds (where the IO port is a child of the UsrpRio)
      ContextHelpService.RegisterContextHelpService<IOPortKind, FpgaExternalDeviceTargetKind>(helper,
          new ContextHelpProcessService((domain, content) => "USRP.SD", content => "IO." + content.Name));

      //Register on IO Port Kinds (where the IO port is a child of the UsrpRio RT FPGA)
      ContextHelpService.RegisterContextHelpService<IOPortKind, UsrpRioRealTimeFpgaTargetKind>(helper,
          new ContextHelpProcessService((domain, content) => "USRP.SD", content => "IO." + content.Name));

      //Register on IO Port Kinds (where the IO port is a child of the UsrpRio X400 FPGA)
      ContextHelpService.RegisterContextHelpService<IOPortKind, UsrpX400FpgaTargetKind>(helper,
          new ContextHelpProcessService((domain, content) => "USRP.SD", content => "IO." + content.Name));
    }
  }
}
