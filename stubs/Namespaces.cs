// Stand-in for LabVIEW NXG, the host program that loads the plug-in: namespaces of the NXG SDK that the
// plug-in's sources import but whose types it does not use. Each holds only this marker, so that the
// using lines resolve.
namespace NationalInstruments.Common { internal static class NamespaceMarker { } }
namespace NationalInstruments.Controls.Shell { internal static class NamespaceMarker { } }
namespace NationalInstruments.DataServices { internal static class NamespaceMarker { } }
namespace NationalInstruments.Fpga.Hardware { internal static class NamespaceMarker { } }
namespace NationalInstruments.Fpga.SourceModel { internal static class NamespaceMarker { } }
namespace NationalInstruments.Interop { internal static class NamespaceMarker { } }
namespace NationalInstruments.LabVIEW.SourceModel { internal static class NamespaceMarker { } }
namespace NationalInstruments.ProjectExplorer { internal static class NamespaceMarker { } }
namespace NationalInstruments.ReferenceModel { internal static class NamespaceMarker { } }
namespace NationalInstruments.Reflection { internal static class NamespaceMarker { } }
namespace NationalInstruments.SourceModel.Iteration { internal static class NamespaceMarker { } }
namespace NationalInstruments.SourceModel.Merge { internal static class NamespaceMarker { } }
namespace NationalInstruments.SourceModel.Migration { internal static class NamespaceMarker { } }
namespace NationalInstruments.SourceModel.Services { internal static class NamespaceMarker { } }
namespace NationalInstruments.SystemDesigner.Editor { internal static class NamespaceMarker { } }
namespace NationalInstruments.SystemDesigner.Foundation { internal static class NamespaceMarker { } }
namespace NationalInstruments.SystemDesigner.SourceModel { internal static class NamespaceMarker { } }
