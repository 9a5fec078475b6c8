using NationalInstruments.Usrp.SystemDiagram;
using NationalInstruments.Usrp.SystemModel;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;

namespace NationalInstruments.Usrp.SystemDiagram
{
	/// <summary>Display metadata for usrp 2940r external device.</summary>
	[ExportDisplayInfo(typeof(Usrp2940RDisplayInfo),
	                   typeof(Usrp2940RCatalogItem),
	                   DisplayNameResourceKey = "Usrp2940DisplayName",
	                   ShortNameResourceKey = "Usrp2940ShortName",
	                   PaletteIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/Palette_USRPRIO40x40.xml",
	                   PartsViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml",
	                   IconViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/IconView_USRPRIO160x160.xml",
                       Weight = 0.4)]
	public class Usrp2940RDisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
	{
	}

	/// <summary>Display metadata for usrp 2942r external device.</summary>
	[ExportDisplayInfo(typeof(Usrp2942RDisplayInfo),
	                   typeof(Usrp2942RCatalogItem),
	                   DisplayNameResourceKey = "Usrp2942DisplayName",
	                   ShortNameResourceKey = "Usrp2942ShortName",
	                   PaletteIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/Palette_USRPRIO40x40.xml",
	                   PartsViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml",
	                   IconViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/IconView_USRPRIO160x160.xml",
                       Weight = 0.4)]
	public class Usrp2942RDisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
	{
	}

    /// <summary>Display metadata for usrp 2943r external device.</summary>
	[ExportDisplayInfo(typeof(Usrp2943RDisplayInfo),
	                   typeof(Usrp2943RCatalogItem),
	                   DisplayNameResourceKey = "Usrp2943DisplayName",
	                   ShortNameResourceKey = "Usrp2943ShortName",
	                   PaletteIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/Palette_USRPRIO40x40.xml",
	                   PartsViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/PartsView_USRPRio40x40.xml",
	                   IconViewIconPath = "pack://application:,,,/NationalInstruments.Usrp.Plugin;component/SystemDesigner/SystemDiagram/Palette/Images/IconView_USRPRIO160x160.xml",
                       Weight = 0.4)]
	public class Usrp2943RDisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
	{
	}
}
