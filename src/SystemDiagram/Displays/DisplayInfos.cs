/*
 * Declares one display-info export per desktop RIO device catalog item, eleven in all, each tying
 * a catalog item type to its localized names, its icons and a palette weight. Every class is an
 * empty DisplayInfoExport over DesktopUsrpRioPaletteCategory, so all the per-device data sits in
 * the ExportDisplayInfo attribute. The icon paths come from UsrpSystemDiagramDisplayConstants and
 * are identical for every entry; only the catalog item and the two resource keys differ between
 * classes.
 */
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.Usrp.SystemModel;
using NationalInstruments.SystemDiagram.Design;


namespace NationalInstruments.Usrp.SystemDiagram
{
  /// <summary>
  /// First argument is the class itself and second the catalog item it describes; the names shown
  /// are looked up by resource key, not written here.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2950RDisplayInfo), typeof(Usrp2950RCatalogItem), DisplayNameResourceKey = "Usrp2950DisplayName",
      ShortNameResourceKey = "Usrp2950ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon, 
      Weight = 0.4)]
  public class Usrp2950RDisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// Empty on purpose: the attribute, not the instance, carries all the data for this entry.
    /// </summary>
    public Usrp2950RDisplayInfo() { }
  }

  /// <summary>
  /// Same shape as the 2950R entry; only the catalog item and the resource keys change.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2952RDisplayInfo), typeof(Usrp2952RCatalogItem), DisplayNameResourceKey = "Usrp2952DisplayName",
      ShortNameResourceKey = "Usrp2952ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon,
      Weight = 0.4)]
  public class Usrp2952RDisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// Nothing to set up; the attribute supplies every value.
    /// </summary>
    public Usrp2952RDisplayInfo() { }
  }

  /// <summary>
  /// Weight 0.4 matches every other entry in this file, so weight alone does not separate them.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2953RDisplayInfo), typeof(Usrp2953RCatalogItem), DisplayNameResourceKey = "Usrp2953DisplayName",
      ShortNameResourceKey = "Usrp2953ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon,
      Weight = 0.4)]
  public class Usrp2953RDisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// No state; parameterless so the export can be instantiated directly.
    /// </summary>
    public Usrp2953RDisplayInfo() { }
  }

  /// <summary>
  /// The R120 catalog item is described by the Clock200 resource keys, so its display text comes
  /// from those entries.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2940R120DisplayInfo), typeof(Usrp2940R120CatalogItem), DisplayNameResourceKey = "Usrp2940Clock200DisplayName",
      ShortNameResourceKey = "Usrp2940Clock200ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon,
      Weight = 0.4)]
  public class Usrp2940R120DisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// Empty; all data lives in the attribute.
    /// </summary>
    public Usrp2940R120DisplayInfo() { }
  }

  /// <summary>
  /// Pairs the 2942R120 catalog item with the Clock200 display and short name keys.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2942R120DisplayInfo), typeof(Usrp2942R120CatalogItem), DisplayNameResourceKey = "Usrp2942Clock200DisplayName",
      ShortNameResourceKey = "Usrp2942Clock200ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon,
      Weight = 0.4)]
  public class Usrp2942R120DisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// Empty; all data lives in the attribute.
    /// </summary>
    public Usrp2942R120DisplayInfo() { }
  }

  /// <summary>
  /// Pairs the 2943R120 catalog item with the Clock200 display and short name keys.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2943R120DisplayInfo), typeof(Usrp2943R120CatalogItem), DisplayNameResourceKey = "Usrp2943Clock200DisplayName",
      ShortNameResourceKey = "Usrp2943Clock200ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon,
      Weight = 0.4)]
  public class Usrp2943R120DisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// Empty; all data lives in the attribute.
    /// </summary>
    public Usrp2943R120DisplayInfo() { }
  }

  /// <summary>
  /// Unlike its neighbours this type has no R120 suffix, yet it uses the Clock200 resource keys
  /// like them.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2944RDisplayInfo), typeof(Usrp2944RCatalogItem), DisplayNameResourceKey = "Usrp2944Clock200DisplayName",
      ShortNameResourceKey = "Usrp2944Clock200ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon,
      Weight = 0.4)]
  public class Usrp2944RDisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// Empty; all data lives in the attribute.
    /// </summary>
    public Usrp2944RDisplayInfo() { }
  }

  /// <summary>
  /// Separate from the 2950R entry above: a different catalog item and the Clock200 keys, but the
  /// same icons and weight.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2950R120DisplayInfo), typeof(Usrp2950R120CatalogItem), DisplayNameResourceKey = "Usrp2950Clock200DisplayName",
      ShortNameResourceKey = "Usrp2950Clock200ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon,
      Weight = 0.4)]
  public class Usrp2950R120DisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// Empty; all data lives in the attribute.
    /// </summary>
    public Usrp2950R120DisplayInfo() { }
  }

  /// <summary>
  /// Pairs the 2952R120 catalog item with the Clock200 display and short name keys.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2952R120DisplayInfo), typeof(Usrp2952R120CatalogItem), DisplayNameResourceKey = "Usrp2952Clock200DisplayName",
      ShortNameResourceKey = "Usrp2952Clock200ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon,
      Weight = 0.4)]
  public class Usrp2952R120DisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// Empty; all data lives in the attribute.
    /// </summary>
    public Usrp2952R120DisplayInfo() { }
  }

  /// <summary>
  /// Pairs the 2953R120 catalog item with the Clock200 display and short name keys.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2953R120DisplayInfo), typeof(Usrp2953R120CatalogItem), DisplayNameResourceKey = "Usrp2953Clock200DisplayName",
      ShortNameResourceKey = "Usrp2953Clock200ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon,
      Weight = 0.4)]
  public class Usrp2953R120DisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// Empty; all data lives in the attribute.
    /// </summary>
    public Usrp2953R120DisplayInfo() { }
  }

  /// <summary>
  /// Like 2944R, no R120 suffix on the type but the Clock200 resource keys are used.
  /// </summary>
  [ExportDisplayInfo(typeof(Usrp2954RDisplayInfo), typeof(Usrp2954RCatalogItem), DisplayNameResourceKey = "Usrp2954Clock200DisplayName",
      ShortNameResourceKey = "Usrp2954Clock200ShortName",
      PaletteIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPaletteIcon,
      PartsViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioPartsViewIcon,
      IconViewIconPath = UsrpSystemDiagramDisplayConstants.UsrpRioIconViewIcon,
      Weight = 0.4)]
  public class Usrp2954RDisplayInfo : DisplayInfoExport<DesktopUsrpRioPaletteCategory>
  {
    /// <summary>
    /// Empty; all data lives in the attribute.
    /// </summary>
    public Usrp2954RDisplayInfo() { }
  }

}
