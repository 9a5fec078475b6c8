// Stand-in for LabVIEW NXG, the host program that loads the plug-in: dynamic property symbols,
// symbol exports and the "4.5.0f1" version format of the NXG SDK.
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace NationalInstruments.DynamicProperties
{
    /// <summary>A named property that content can hold a value for.</summary>
    public abstract class DynamicPropertySymbol
    {
        protected DynamicPropertySymbol(XName name)
        {
            Name = name;
        }

        public XName Name { get; }

        public abstract object DefaultValueObject { get; }

        public static Builder<T> CreateBuilder<T>(string name, XNamespace xmlNamespace)
        {
            return new Builder<T>(xmlNamespace + name);
        }

        public override string ToString() => Name.LocalName;

        public sealed class Builder<T>
        {
            private readonly XName _name;
            private T _defaultValue;

            internal Builder(XName name)
            {
                _name = name;
            }

            public Builder<T> WithDefaultValue(T value)
            {
                _defaultValue = value;
                return this;
            }

            public Builder<T> AsNonSemantic()
            {
                return this;
            }

            public DynamicPropertySymbol<T> ToSymbol()
            {
                return new DynamicPropertySymbol<T>(_name, _defaultValue);
            }
        }
    }

    public sealed class DynamicPropertySymbol<T> : DynamicPropertySymbol
    {
        internal DynamicPropertySymbol(XName name, T defaultValue)
            : base(name)
        {
            DefaultValue = defaultValue;
        }

        public T DefaultValue { get; }

        public override object DefaultValueObject => DefaultValue;
    }

    /// <summary>Base of a class that holds the symbols of a namespace.</summary>
    public abstract class SymbolsExport
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExportSymbolsAttribute : ExportAttribute
    {
        public ExportSymbolsAttribute(string namespaceName)
            : base(typeof(SymbolsExport))
        {
            NamespaceName = namespaceName;
        }

        public string NamespaceName { get; }
    }

    /// <summary>
    /// Versions written like 4.5.0f1: major.minor.fix, a phase (d, a, b, f in that order) and a build.
    /// They parse into a <see cref="Version"/> whose revision holds the phase and the build, so they compare in order.
    /// </summary>
    public static class VersionExtensions
    {
        private const string Phases = "dabf";

        public static Version Parse(this string text)
        {
            var match = Regex.Match(text, @"^(\d+)\.(\d+)\.(\d+)([dabf])(\d+)$");
            if (!match.Success)
            {
                throw new FormatException("Not a version: " + text);
            }
            int Number(int group) => int.Parse(match.Groups[group].Value, CultureInfo.InvariantCulture);
            return new Version(Number(1), Number(2), Number(3), (Phases.IndexOf(match.Groups[4].Value[0]) * 100000) + Number(5));
        }

        public static string ToVersionString(this Version version)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}{3}{4}", version.Major, version.Minor, version.Build, Phases[version.Revision / 100000], version.Revision % 100000);
        }
    }
}
