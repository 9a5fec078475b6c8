using System.ComponentModel.Composition;

namespace NationalInstruments.Usrp
{
	[Export, PartMetadata("AssemblyLicense", "{66056242-BDBA-4250-AF16-C9FC2EA0CA54}")]
	public class AssemblyLicense
	{
	}
}
