using System.Text.RegularExpressions;
using NationalInstruments.Compiler;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Restricted.Usrp.SystemDesigner.SystemDiagram.Compiler
{
	/// <summary>
	/// Provides a detector that checks for the presence of the deprecated 120a target type
	/// </summary>
	internal class UsrpDeprecated120AChecker : ErrorDetector
	{
		/// <inheritDoc />
		protected override void CheckCore(IProcess process, IErrorReporter reporter)
		{
			// Matches anywhere in the name, for example "USRP-2942ROld" or "USRP-2953ROld". A
			// match raises a warning, not an error.
			if (Regex.IsMatch(process.Name, "USRP-29[4,5][0,2,3]ROld"))
			{
				reporter.SetWarningOnResource(process, UsrpSystemDiagramErrorMessage.Deprecated120ATarget);
			}
		}
	}
}
