using System.ComponentModel.Composition;
using NationalInstruments.SourceModel;
using NationalInstruments.Usrp.SystemModel;

namespace NationalInstruments.Restricted.Usrp.SystemDesigner.SystemDiagram.Compiler
{
	/// <summary>
	/// A process service builder specific to the Usrp palette that registers custom services.
	/// </summary>
	[PartCreationPolicy(CreationPolicy.Shared)]
	[ProcessServiceBuilderAttribute(UsrpSystemModelNamespaceSchema.XmlNamespaceName)]
	internal class UsrpSemanticAnalysisServiceBuilder : IProcessServiceBuilder
	{
		/// <inheritdoc />
		public void Build(IProcessServiceBuilderHelper helper)
		{
			// The same check is registered on both the external device kind and the target kind,
			// so a deprecated name is flagged on either one.
			helper.RegisterService<ErrorDetector, FpgaExternalDeviceKind>(new UsrpDeprecated120AChecker());
			helper.RegisterService<ErrorDetector, FpgaExternalDeviceTargetKind>(new UsrpDeprecated120AChecker());
		}
	}
}
