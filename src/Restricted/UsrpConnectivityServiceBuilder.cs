/*
 * Registers an FpgaExternalDeviceConnectivityService as the IConnectivityService for the
 * FpgaExternalDeviceKind process kind, for processes in the USRP system model namespace, using one
 * shared builder instance.
 */
using NationalInstruments.SourceModel;
using NationalInstruments.Usrp.SystemModel;
using System.ComponentModel.Composition;

namespace NationalInstruments.Restricted.Usrp.SystemModel
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [ProcessServiceBuilder(UsrpSystemModelNamespaceSchema.XmlNamespaceName)]
    class UsrpConnectivityServiceBuilder : IProcessServiceBuilder
    {
        public void Build(IProcessServiceBuilderHelper helper)
        {
            helper.RegisterService<IConnectivityService, FpgaExternalDeviceKind>(new FpgaExternalDeviceConnectivityService());
        }
    }
}
