/*
 * Builds the table rows and path for a real-time hardware item in the system document.
 * CreateRowContents makes one target row and appends that row's children after it, passing in the
 * path computed by GetPathData. GetPathData walks the content and its ancestors, keeps those that
 * get rows, drops tree containers and any slot other than the content itself, and collects the
 * rest on a stack.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls.Tables.Model;
using NationalInstruments.DataServices;
using NationalInstruments.DynamicProperties;
using NationalInstruments.ReferenceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Iteration;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemModel;
using NationalInstruments.SystemModel.SourceModel;
using NationalInstruments.Usrp.SystemModel;

namespace NationalInstruments.Usrp.SystemDiagram.Design
{
  public class UsrpRealTimeHardwareSctContentService : SystemDocumentSctContentService
  {
    /// <summary>
    /// Private, so instances come only from Create, which hands them out as the service interface.
    /// </summary>
    private UsrpRealTimeHardwareSctContentService(KindInfo kind) : base(kind) { }
    public static ISystemDocumentSctContentService Create(KindInfo kind)
    {
      return new UsrpRealTimeHardwareSctContentService(kind);
    }

    #region CreateRowContents
    /// <summary>
    /// The returned list is flat: the target row first, then its direct children.
    /// </summary>
    public override IList<IRowContent> CreateRowContents(ISystemModelContent content, SystemDocumentSctDataSource dataSource)
    {
      var targetSctRowContent = new TargetSctRowContent(content, dataSource, GetPathData(content));
      var rowContentList = new List<IRowContent>() { targetSctRowContent };
      if (targetSctRowContent.Children.Any())
      {
        rowContentList.AddRange(targetSctRowContent.Children);
      }
      return rowContentList;
    }
    #endregion
    #region GetPathData
    public override PathData GetPathData(ISystemModelContent content)
    {
      var pathElements = new Stack<PathElement>();
      // Only ancestors that would get their own row can appear in the path.
      var containers = content.SelfAndAncestorContent.Where(SystemDocumentSctContentUtilities.ShouldCreateSctRowContentFor);

      // A slot passed in as content is kept; a slot met as an ancestor is skipped.
      foreach (var ancestor in containers)
      {
        //ignore tree containers, and slots other than the content itself.
        if (ancestor is ITree || (ancestor != content && KindUtilities.IsKind<SlotKind>(ancestor)))
        { continue; }

        var pathElement = SystemDocumentSctContentUtilities.GetPathElementWithIdentifier(ancestor);
        pathElements.Push(pathElement);
      }
      // Stack enumerates last-pushed first, so PathData receives the walk order reversed; the
      // display name comes from the content itself, not from the path elements.
      var pathData = new PathData(pathElements, PathData.DefaultPathDataSeparator) { DisplayName = SystemDocumentSctContentUtilities.GetDisplayNameForPath(content) };
      return pathData;

    }
    #endregion
  }
}
