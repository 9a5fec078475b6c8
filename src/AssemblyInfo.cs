using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;
using NationalInstruments;

// The following GUID is for the ID of the typelib if this project is exposed to COM

[assembly: Guid("23F0BA5D-20FE-401B-9AFE-455EFA534BF0")]

[assembly: NationalInstruments.Discoverable]
[assembly: ComVisible(false)]
[assembly: CLSCompliant(true)]
[assembly: AssemblyMetadata("PropertyPageSupportedTypes", "System.Xml.Linq.XElement;NationalInstruments.Usrp.SystemModel.UsrpProcess")]


[assembly: NationalInstruments.ExportedAssembly(typeof(NationalInstruments.Usrp.SystemModel.UsrpSymbols))]
