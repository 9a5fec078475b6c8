// Stand-in for LabVIEW NXG, the host program that loads the plug-in: core helpers of the NXG SDK
// (assembly attributes, exceptions, collection extensions, feature toggles, long paths).
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;

[assembly: CLSCompliant(true)]

namespace NationalInstruments
{
    /// <summary>Marks an assembly whose parts the host discovers.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class DiscoverableAttribute : Attribute
    {
    }

    /// <summary>Names a type whose assembly the host exports.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportedAssemblyAttribute : Attribute
    {
        public ExportedAssemblyAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }

    /// <summary>Thrown when the model is in a state the code cannot handle.</summary>
    public class InvalidStateException : Exception
    {
        public InvalidStateException(string message)
            : base(message)
        {
        }
    }

    /// <summary>Collection helpers of the NXG SDK.</summary>
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        public static int IndexOf<T>(this IEnumerable<T> source, T item)
        {
            int index = 0;
            foreach (var element in source)
            {
                if (EqualityComparer<T>.Default.Equals(element, item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>Pairs the elements of two sequences by position.</summary>
        public static IEnumerable<KeyValuePair<TFirst, TSecond>> Zip<TFirst, TSecond>(this IEnumerable<TFirst> first, IEnumerable<TSecond> second)
        {
            return Enumerable.Zip(first, second, (a, b) => new KeyValuePair<TFirst, TSecond>(a, b));
        }
    }
}

namespace NationalInstruments.Core
{
    /// <summary>How ready a part is for customers.</summary>
    public enum CodeReadiness
    {
        Prototype,
        Release,
    }

    public static class LocalizationHelpers
    {
        /// <summary>Marks a string that is deliberately not localized.</summary>
        public static string NotLocalized(string value) => value;
    }

    /// <summary>A thickness: left, top, right, bottom.</summary>
    public readonly record struct SMThickness(double Left, double Top, double Right, double Bottom);

    /// <summary>A name made of parts, such as [target, clip, resource].</summary>
    public sealed class QualifiedName : IEquatable<QualifiedName>
    {
        public static readonly QualifiedName Empty = new QualifiedName(new List<string>());

        public QualifiedName(IEnumerable<string> names)
        {
            Names = names.ToList();
        }

        public IReadOnlyList<string> Names { get; }

        public bool Equals(QualifiedName other) => other != null && Names.SequenceEqual(other.Names);

        public override bool Equals(object obj) => Equals(obj as QualifiedName);

        public override int GetHashCode() => string.Join("\n", Names).GetHashCode();

        public override string ToString() => "[" + string.Join(", ", Names) + "]";
    }

    /// <summary>Base of a class that exposes feature toggles.</summary>
    public abstract class FeatureTogglesProvider
    {
    }

    public abstract class FeatureTogglesProvider<T> : FeatureTogglesProvider
    {
    }

    /// <summary>Exports a feature toggles provider to the host.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportFeatureTogglesAttribute : ExportAttribute
    {
        public ExportFeatureTogglesAttribute()
            : base(typeof(FeatureTogglesProvider))
        {
        }
    }

    /// <summary>A feature toggle that users may turn on.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ExposeFeatureToggleAttribute : Attribute
    {
        public ExposeFeatureToggleAttribute(string category, string description, string name)
        {
            Category = category;
            Description = description;
            Name = name;
        }

        public string Category { get; }

        public string Description { get; }

        public string Name { get; }
    }
}

namespace NationalInstruments.Core.IO
{
    public static class LongPath
    {
        public static string Combine(params string[] parts) => Path.Combine(parts);
    }

    public static class LongPathFile
    {
        public static Stream OpenRead(string path) => File.OpenRead(path);

        public static string ReadAllText(string path) => File.ReadAllText(path);
    }
}
