using System;
using System.Reflection;
using NationalInstruments.Compiler;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Usrp.SystemModel;
using System.ComponentModel.Composition;
using System.Xml.Linq;

namespace NationalInstruments.Usrp.SystemDiagram
{
  /// <summary>
  /// Namespace schema for system diagram elements of Usrp feature set.
  /// </summary>
  [PartCreationPolicy(CreationPolicy.Shared)]
  [ParsableNamespaceSchema(XmlNamespaceName, CurrentVersion)]
  public sealed class UsrpSystemDiagramNamespaceSchema : NamespaceSchema
  {
    /// <summary>
    /// The XML namespace's name
    /// </summary>
    public const string XmlNamespaceName = "http://www.ni.com/SystemDesigner/Usrp/SystemDiagram";

    /// <summary>
    /// The XML namespace's current version
    /// </summary>
    public const string CurrentVersion = "4.5.0f0";

    /// <summary>
    /// Initializes a new <see cref="UsrpSystemDiagramNamespaceSchema"/>.
    /// </summary>
    public UsrpSystemDiagramNamespaceSchema()
      : base(Assembly.GetExecutingAssembly())
    {
      // Version comes from the same constant as the attribute, so the two cannot drift apart.
      Version = CurrentVersion.Parse();
      // Files saved at versions from this one up to the current version count as compatible; raise
      // it only when older files can no longer be read.
      OldestCompatibleVersion = "4.5.0d0".Parse();
    }

    /// <inheritdoc />
    public override string FeatureSetName => UsrpSystemModelNamespaceSchema.UsrpFeatureSetName;

    /// <inheritdoc />
    public override string NamespaceName => XmlNamespaceName;

    /// <summary>
    /// The XML namespace
    /// </summary>
    public static readonly XNamespace XmlNamespace = XNamespace.Get(XmlNamespaceName);
  }
}
