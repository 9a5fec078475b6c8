/*
 * Declares three per-process dynamic properties in the USRP system model XML namespace, plus the
 * schema that names that namespace, reports its version and feature set, and lists its XML
 * mutations. The properties are a resource name string (default empty), a slot clock-mapping flag
 * (default false) and a compatible daughter board CLIP name (default null); all three are marked
 * non-semantic. The schema's static namespace and feature-set members are shared with the symbols
 * class and with the DFIR builder schema. Its mutation list is built per schema instance from a
 * static alias table declared at the bottom of the class.
 */
using NationalInstruments;
using NationalInstruments.Dfir;
using NationalInstruments.DynamicProperties;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Mutation;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemModel;
using NationalInstruments.SystemModel.DfirBuilder;
using NationalInstruments.Usrp.SystemModel.DfirBuilder;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// Exported under the same namespace string that the schema reports as NamespaceName, and named
    /// by the assembly-level ExportedAssembly attribute. Each symbol is keyed by a
    /// "Process."-prefixed local name in that namespace, so renaming one changes the key under
    /// which its value is stored.
    /// </summary>
    [ExportSymbols(UsrpSystemModelNamespaceSchema.XmlNamespaceName)]
    public sealed class UsrpSymbols : SymbolsExport
    {
        /// <summary>
        /// Must stay above the symbol fields: static initializers run in textual order, so moving
        /// it below them would hand a null namespace to CreateBuilder. Reading it also forces the
        /// schema class's static initializers to run first, so its XmlNamespace is already built
        /// here.
        /// </summary>
        private static readonly XNamespace XmlNamespace = UsrpSystemModelNamespaceSchema.XmlNamespace;

        /// <summary>
        /// Gets a string that contains the USRP RIO resource name for the given process.
        /// </summary>
        public static readonly DynamicPropertySymbol<string> UsrpRioResourceName = DynamicPropertySymbol.CreateBuilder<string>("Process.UsrpRioResourceName",
                                                                                                                               XmlNamespace)
                                                                                                          .WithDefaultValue(string.Empty).AsNonSemantic().ToSymbol();

        /// <summary>
        /// Gets a boolean field that determines if a process needs its input and output slots to be exposed to a clock.
        /// </summary>
        public static readonly DynamicPropertySymbol<bool> SlotRequiresClockMapping = DynamicPropertySymbol.CreateBuilder<bool>("Process.SlotRequiresClockMapping",
                                                                                                                                   XmlNamespace)
                                                                                                               .WithDefaultValue(false).AsNonSemantic().ToSymbol();

        /// <summary>
        /// Gets the name of the daughter board CLIP that is compatible with a process.
        /// </summary>
        public static readonly DynamicPropertySymbol<XName> CompatibleDaughterBoardClip = DynamicPropertySymbol.CreateBuilder<XName>("Process.CompatibleDaughterBoardClip",
                                                                                                                                      XmlNamespace).WithDefaultValue(null).AsNonSemantic().ToSymbol();
    }

    /// <summary>
    /// The USRP RIO System Model namespace schema.
    /// </summary>
    [ParsableNamespaceSchema(XmlNamespaceName, CurrentVersion)]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public sealed class UsrpSystemModelNamespaceSchema : NamespaceSchema
    {
        /// <summary>
        /// Ordered by version, each mutation tagged with a parsed version and a date.
        /// UsrpMxiConnectorMutationD3 and Usrp120AConversionMutation are each registered twice,
        /// once at their 4.0.0d version and again at 4.5.0d0. This is an instance initializer, yet
        /// it can read the static _syncModuleToAliasItems declared further down, because static
        /// fields are set before any instance exists. Each tuple in that table holds a catalog
        /// XName, a "name/short name" alias string and the bare catalog name. For example,
        /// USRP-2940R pairs with the 120 MSps class text, and USRP-2940R120 pairs with the 200 MSps
        /// text.
        /// </summary>
        private readonly IXmlMutation[] _mutations = new IXmlMutation[]
                                                                              {
                                                                                  new UsrpModuleProcessMutation("4.0.0d1".Parse(), new DateTime(2015, 7, 23)),

                                                                                  new UsrpMxiConnectorMutation("4.0.0d2".Parse(), new DateTime(2015, 9, 29)),

                                                                                  new UsrpMxiConnectorMutationD3("4.0.0d3".Parse(), new DateTime(2015, 11, 17)),

                                                                                  new Usrp120AConversionMutation("4.0.0d4".Parse(), new DateTime(2015, 12, 29)),

                                                                                  new UsrpMxiConnectorMutationD3("4.5.0d0".Parse(), new DateTime(2016, 2, 1)),

                                                                                  new Usrp120AConversionMutation("4.5.0d0".Parse(), new DateTime(2016, 2, 1)),
                                                                                  new SynchronizeModuleAliasToInternalsCustomAliasMutation("4.5.0d0".Parse(), new DateTime(2016, 2, 23), _syncModuleToAliasItems)
                                                                              };

        /// <summary>
        /// The REQUIRED schema name.
        /// </summary>
        public static string UsrpFeatureSetName
        {
            // Static, so UsrpDfirBuilderNamespaceSchema can report the same feature set name
            // without an instance of this schema.
            get
            {
                // Read from the resource class on every access rather than stored, so both schemas
                // always return whatever the resource currently yields.
                return Resources.LocalizedStrings.UsrpFeatureSetName;
            }
        }

        /// <summary>
        /// The XML namespace name for this namespace.
        /// </summary>
        public const string XmlNamespaceName = "http://www.ni.com/SystemDesigner/Usrp/SystemModel";

        /// <summary>
        /// The XML namespace for this namespace.
        /// </summary>
        public static readonly XNamespace XmlNamespace = XNamespace.Get(XmlNamespaceName);


        /// <summary>
        /// This property holds the current version of the USRP schema namespace (as opposed to polymorphic versions). The namespace is versioned independently from the polymorphic versions.
        /// This is to allow our users more choice in which versions of the RIO driver they use.
        /// </summary>
        public const string CurrentVersion = "4.5.0f1";

        /// <summary>
        /// The executing assembly passed to the base is this plugin assembly, the one that also
        /// carries the ExportedAssembly attribute.
        /// </summary>
        public UsrpSystemModelNamespaceSchema()
            : base(Assembly.GetExecutingAssembly())
        {
            // Parsed from the same constant as OldestCompatibleVersion below, so a change to
            // CurrentVersion moves both at once.
            Version = CurrentVersion.Parse();
            // Oldest compatible equals current ("4.5.0f1"), whereas the DFIR builder schema
            // accepts back to "4.5.0d0". Older documents therefore rely on the mutation list
            // rather than on this range.
            OldestCompatibleVersion = CurrentVersion.Parse();
        }

        /// <inheritdoc />
        public override string FeatureSetName
        {
            // Delegates to the static property so that the instance and static paths can never
            // disagree.
            get
            {
                // Same string that UsrpDfirBuilderNamespaceSchema.FeatureSetName returns.
                return UsrpFeatureSetName;
            }
        }

        /// <inheritdoc />
        public override string NamespaceName
        {
            // Identical to the value used in the ExportSymbols, DfirBuilderRegistrant and
            // ParsableNamespaceSchema attributes. Those attributes take the constant itself, so
            // they stay in step when it changes.
            get
            {
                // Returns the const rather than XmlNamespace.NamespaceName, which avoids depending
                // on static field order.
                return XmlNamespaceName;
            }
        }

        /// <inheritdoc />
        public override IEnumerable<IXmlMutation> Mutations
        {
            // Yields the mutations in their declaration order, ascending by version, with the
            // 4.5.0d0 entries last.
            get
            {
                // Hands back the instance array built by the initializer above. Its contents are
                // fixed at construction, so the alias table must be complete by then.
                return _mutations;
            }
        }

        //////////////////////////////////////////////////////////////////////// SynchronizeModuleToAliasCustomAliasMutation items
        private static readonly IEnumerable<Tuple<XName, string, string>> _syncModuleToAliasItems =
            new List<Tuple<XName, string, string>>()
                {
                    new Tuple<XName, string, string>(XName.Get("USRP-2940R", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2940RCatalogItem
                                                     "USRP-2940R/USRP 294xR; 295xR 120 MSps", //From Resources.LocalizedStrings.Usrp2940ShortName
                                                     "USRP-2940R"), //From Usrp.SystemModel.Usrp2940RCatalogItem
            
                    new Tuple<XName, string, string>(XName.Get("USRP-2942R", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2942RCatalogItem
                                                     "USRP-2942R/USRP 294xR; 295xR 120 MSps", //From Resources.LocalizedStrings.Usrp2942ShortName
                                                     "USRP-2942R"), //From Usrp.SystemModel.Usrp2942RCatalogItem
            
                    new Tuple<XName, string, string>(XName.Get("USRP-2943R", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2943RCatalogItem
                                                     "USRP-2943R/USRP 294xR; 295xR 120 MSps", //From Resources.LocalizedStrings.Usrp2943ShortName
                                                     "USRP-2943R"), //From Usrp.SystemModel.Usrp2943RCatalogItem
            
                    new Tuple<XName, string, string>(XName.Get("USRP-2950R", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2950RCatalogItem
                                                     "USRP-2950R/USRP 294xR; 295xR 120 MSps", //From Resources.LocalizedStrings.Usrp2950ShortName
                                                     "USRP-2950R"), //From Usrp.SystemModel.Usrp2950RCatalogItem
            
                    new Tuple<XName, string, string>(XName.Get("USRP-2952R", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2952RCatalogItem
                                                     "USRP-2952R/USRP 294xR; 295xR 120 MSps", //From Resources.LocalizedStrings.Usrp2952ShortName
                                                     "USRP-2952R"), //From Usrp.SystemModel.Usrp2952RCatalogItem
            
                    new Tuple<XName, string, string>(XName.Get("USRP-2953R", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2953RCatalogItem
                                                     "USRP-2953R/USRP 294xR; 295xR 120 MSps", //From Resources.LocalizedStrings.Usrp2953ShortName
                                                     "USRP-2953R"), //From Usrp.SystemModel.Usrp2953RCatalogItem

                    new Tuple<XName, string, string>(XName.Get("USRP-2940R120", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2940R120CatalogItem
                                                     "USRP-2940R120/USRP 294xR; 295xR 200 MSps", //From Resources.LocalizedStrings.Usrp2940Clock200ShortName
                                                     "USRP-2940R120"), //From Usrp.SystemModel.Usrp2940R120CatalogItem
            
                    new Tuple<XName, string, string>(XName.Get("USRP-2942R120", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2942R120CatalogItem
                                                     "USRP-2942R120/USRP 294xR; 295xR 200 MSps", //From Resources.LocalizedStrings.Usrp2942Clock200ShortName
                                                     "USRP-2942R120"), //From Usrp.SystemModel.Usrp2942R120CatalogItem
            
                    new Tuple<XName, string, string>(XName.Get("USRP-2943R120", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2943R120CatalogItem
                                                     "USRP-2943R120/USRP 294xR; 295xR 200 MSps", //From Resources.LocalizedStrings.Usrp2943Clock200ShortName
                                                     "USRP-2943R120"), //From Usrp.SystemModel.Usrp2943R120CatalogItem
            
                    new Tuple<XName, string, string>(XName.Get("USRP-2950R120", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2950R120CatalogItem
                                                     "USRP-2950R120/USRP 294xR; 295xR 200 MSps", //From Resources.LocalizedStrings.Usrp2950Clock200ShortName
                                                     "USRP-2950R120"), //From Usrp.SystemModel.Usrp2950R120CatalogItem
            
                    new Tuple<XName, string, string>(XName.Get("USRP-2952R120", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2952R120CatalogItem
                                                     "USRP-2952R120/USRP 294xR; 295xR 200 MSps", //From Resources.LocalizedStrings.Usrp2952Clock200ShortName
                                                     "USRP-2952R120"), //From Usrp.SystemModel.Usrp2952R120CatalogItem
            
                    new Tuple<XName, string, string>(XName.Get("USRP-2953R120", "http://www.ni.com/SystemDesigner/Usrp/SystemModel"), //From Usrp.SystemModel.Usrp2953R120CatalogItem
                                                     "USRP-2953R120/USRP 294xR; 295xR 200 MSps", //From Resources.LocalizedStrings.Usrp2953Clock200ShortName
                                                     "USRP-2953R120") //From Usrp.SystemModel.Usrp2953R120CatalogItem
                };
    }
}
