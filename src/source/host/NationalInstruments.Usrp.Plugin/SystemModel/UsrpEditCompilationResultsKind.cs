using NationalInstruments.SourceModel;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// An internal import of the ProcessKind that allows us to become a subtype of an allowed
    /// child container in the System Editor. This kind will not be used in the SystemEditor.
    /// </summary>
    [ExportKind(typeof(UsrpEditCompilationResultsKind))]
    public class UsrpEditCompilationResultsKind : ProcessKind
    {
        /// <summary>Initializes a new instance of the <see cref="UsrpEditCompilationResultsKind"/> class.</summary>
        public UsrpEditCompilationResultsKind()
            : base()
        {
        }

        /// <summary>
        /// USRP - EditCompilationResults
        /// </summary>
        public static readonly KindName Name = KindName.Get("Process.UsrpEditCompilationResults", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");
    }
}
