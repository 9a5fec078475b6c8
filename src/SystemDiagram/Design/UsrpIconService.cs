using System;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemDiagram.Design;

namespace NationalInstruments.Usrp.SystemDiagram.Design
{
  /// <summary>
  /// A <see cref="ISystemDocumentIconService"/> that resolves to the icon collected from the palette.
  /// </summary>
  public class UsrpIconService : ISystemDocumentIconService
  {
    /// <summary>
    /// Initializes a new <see cref="UsrpIconService"/> with the given icon path.
    /// </summary>
    public UsrpIconService(string iconPath)
    {
      _iconPath = iconPath;
    }

    /// <inheritdoc/>
    public Uri GetIconUri(ISystemModelContent content)
    {
      // A null or empty path yields a null URI instead of a resource lookup.
      if (String.IsNullOrEmpty(_iconPath))
      {
        return null;
      }
      else
      {
        // The path is resolved against the assembly that contains UsrpIconService.
        return ResourceHelpers.MakeResourceUri(typeof(UsrpIconService), _iconPath);
      }
    }

    //The icon path specified
    private string _iconPath;
  }
}
