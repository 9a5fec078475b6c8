/*
 * Registers the FPGA content name control service for USRP targets through double dispatch on two
 * kinds: the content's kind (I/O port or clock) and the target's kind (FPGA external device or
 * USRP RIO real-time FPGA target). I/O ports on either target use UsrpNameControlBoundIoService,
 * and clocks on either target use UsrpNameControlBoundPortServiceClock, giving four registrations
 * in all.
 */
using System.ComponentModel.Composition;
using Fpga = NationalInstruments.Fpga;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.SystemModel;
using NationalInstruments.Usrp.SystemModel;
using NationalInstruments.SystemModel.Envoys;
using NationalInstruments.Usrp.SystemDesigner.SystemModel;

namespace NationalInstruments.Restricted.Usrp.SystemModel
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [ProcessServiceBuilder(UsrpSystemModelNamespaceSchema.XmlNamespaceName)]
    public class UsrpNameControlServiceBuilder : IProcessServiceBuilder
    {
        public void Build(IProcessServiceBuilderHelper helper)
        {
            // Each content kind is registered once per target kind, so supporting another target
            // kind needs both a port registration and a clock registration.
            helper.RegisterEnvoyServiceForDoubleDispatch<
                Fpga.SystemModel.IFpgaContentNameControlService,
                NationalInstruments.SystemModel.IOPortKind,
                NationalInstruments.Usrp.SystemModel.FpgaExternalDeviceTargetKind,
                UsrpNameControlBoundIoService>();

            helper.RegisterEnvoyServiceForDoubleDispatch<
                Fpga.SystemModel.IFpgaContentNameControlService,
                NationalInstruments.SystemModel.IOPortKind,
                NationalInstruments.Usrp.SystemModel.UsrpRioRealTimeFpgaTargetKind,
                UsrpNameControlBoundIoService>();

            // Clocks get a separate implementation from I/O ports, again registered once for each
            // of the two target kinds.
            helper.RegisterEnvoyServiceForDoubleDispatch<
                Fpga.SystemModel.IFpgaContentNameControlService,
                NationalInstruments.SystemModel.ClockKind,
                NationalInstruments.Usrp.SystemModel.FpgaExternalDeviceTargetKind,
                UsrpNameControlBoundPortServiceClock>();

            helper.RegisterEnvoyServiceForDoubleDispatch<
                Fpga.SystemModel.IFpgaContentNameControlService,
                NationalInstruments.SystemModel.ClockKind,
                NationalInstruments.Usrp.SystemModel.UsrpRioRealTimeFpgaTargetKind,
                UsrpNameControlBoundPortServiceClock>();
        }
    }
}
