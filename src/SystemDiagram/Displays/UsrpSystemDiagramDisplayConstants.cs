/*
 * Holds the category name, icon resource paths and model-namespace identifier shared by the
 * display code, so a change here reaches every place that reads them.
 */
using System.Xml.Linq;

namespace NationalInstruments.Usrp.SystemDiagram
{
  public static class UsrpSystemDiagramDisplayConstants
  {
    /// <summary>
    /// Plain display text for the category, not a resource key.
    /// </summary>
    public const string SoftwareDefinedRadioCategoryDisplayName = "Software Defined Radio";

    /// <summary>
    /// These three must stay const because DisplayInfos passes them as attribute arguments, which
    /// C# requires to be compile-time constants; every RIO entry there uses all three.
    /// </summary>
    public const string UsrpRioPaletteIcon = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/Palette_USRPRIO40x40.xml";
    public const string UsrpRioIconViewIcon = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/IconView_USRPRIO160x160.xml";
    public const string UsrpRioPartsViewIcon = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml";

    /// <summary>
    /// The parts-view icons for the RT controller and FPGA target nodes use a smaller image than
    /// the RIO device icons.
    /// </summary>
    public const string UsrpRtControllerPartsViewIcon = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_RTController_24x24.xml";
    public const string UsrpFpgaTargetPartsViewIcon = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_FPGA_24x24.xml";

    /// <summary>
    /// The unique ID for the UsrpRio plugin model namespace
    /// </summary>
    public static readonly XName UsrpUniqueId = XName.Get("Usrp", "http://www.ni.com/SystemDesigner/Usrp/SystemModel");

  }
}
