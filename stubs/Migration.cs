// Stand-in for LabVIEW NXG, the host program that loads the plug-in: namespace schemas and the XML
// mutations that bring an old project file up to the current version of a namespace.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace NationalInstruments.SourceModel.Persistence
{
    using NationalInstruments.SourceModel.Mutation;

    /// <summary>A versioned XML namespace of the plug-in and the mutations that lead to its current version.</summary>
    public abstract class NamespaceSchema
    {
        protected NamespaceSchema(Assembly assembly)
        {
            Assembly = assembly;
        }

        public Assembly Assembly { get; }

        public Version Version { get; protected set; }

        public Version OldestCompatibleVersion { get; protected set; }

        public abstract string FeatureSetName { get; }

        public abstract string NamespaceName { get; }

        public virtual IEnumerable<IXmlMutation> Mutations => Enumerable.Empty<IXmlMutation>();

        /// <summary>
        /// Runs, in version order, the mutations newer than <paramref name="fileVersion"/> on the file's root;
        /// returns the namespaces they add, with their versions.
        /// </summary>
        public IDictionary<string, Version> MutateForward(ref XElement root, Version fileVersion)
        {
            var added = new Dictionary<string, Version>();
            foreach (var mutation in Mutations.Where(m => m.Version > fileVersion).OrderBy(m => m.Version))
            {
                mutation.MutateForward(ref root, out var namespaces);
                foreach (var pair in namespaces ?? new Dictionary<string, Version>())
                {
                    added[pair.Key] = pair.Value;
                }
            }
            return added;
        }
    }

    /// <summary>Exports a namespace schema that the host can parse.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ParsableNamespaceSchemaAttribute : ExportAttribute
    {
        public ParsableNamespaceSchemaAttribute(string namespaceName, string version)
            : base(typeof(NamespaceSchema))
        {
            NamespaceName = namespaceName;
            Version = version;
        }

        public string NamespaceName { get; }

        public string Version { get; }
    }
}

namespace NationalInstruments.SourceModel.Mutation
{
    [Flags]
    public enum MutationAttributes
    {
        None = 0,
        Process = 1,
    }

    /// <summary>Rewrites a file of an older version of a namespace into a newer one.</summary>
    public interface IXmlMutation
    {
        MutationAttributes Attributes { get; }

        Version Version { get; }

        DateTime DateAdded { get; }

        bool MutateForward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces);

        bool MutateBackward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces);
    }

    public static class MutationHelpers
    {
        /// <summary>A project file's root element is Project.</summary>
        public static bool IsProjectFile(XElement rootElement) => rootElement.Name.LocalName == "Project";
    }

    public static class MutateProcessNameChangeUtilities
    {
        public static bool MutateProcessName(XElement rootElement, string oldPath, string newPath) => MutateProcessName(rootElement, oldPath, newPath, false);

        /// <summary>
        /// Rewrites the attribute values that are the old process path, and with <paramref name="includeSubpaths"/>
        /// those that continue it below (old/...); tells whether any changed.
        /// </summary>
        public static bool MutateProcessName(XElement rootElement, string oldPath, string newPath, bool includeSubpaths)
        {
            bool modified = false;
            foreach (var attribute in rootElement.DescendantsAndSelf().Attributes())
            {
                if (attribute.Value == oldPath)
                {
                    attribute.Value = newPath;
                    modified = true;
                }
                else if (includeSubpaths && attribute.Value.StartsWith(oldPath + "/", StringComparison.Ordinal))
                {
                    attribute.Value = newPath + attribute.Value.Substring(oldPath.Length);
                    modified = true;
                }
            }
            return modified;
        }
    }

    /// <summary>
    /// Gives the internals of a module the module's alias as their custom alias. Each item names a catalog item,
    /// the path of its internals below it and the alias: every element that refers to the internals process
    /// ([catalog item]internals path) and has no CustomAlias gets CustomAlias set to the alias.
    /// </summary>
    public sealed class SynchronizeModuleAliasToInternalsCustomAliasMutation : IXmlMutation
    {
        private readonly IEnumerable<Tuple<XName, string, string>> _items;

        public SynchronizeModuleAliasToInternalsCustomAliasMutation(Version version, DateTime dateAdded, IEnumerable<Tuple<XName, string, string>> items)
        {
            Version = version;
            DateAdded = dateAdded;
            _items = items;
        }

        public MutationAttributes Attributes => MutationAttributes.Process;

        public Version Version { get; }

        public DateTime DateAdded { get; }

        public bool MutateForward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            addedNamespaces = null;
            bool modified = false;
            foreach (var item in _items)
            {
                var internalsPath = "[" + item.Item1 + "]" + item.Item2;
                foreach (var element in rootElement.DescendantsAndSelf().Where(e => e.Attributes().Any(a => a.Value == internalsPath) && e.Attribute("CustomAlias") == null))
                {
                    element.SetAttributeValue("CustomAlias", item.Item3);
                    modified = true;
                }
            }
            return modified;
        }

        public bool MutateBackward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces) => throw new NotSupportedException();
    }
}
