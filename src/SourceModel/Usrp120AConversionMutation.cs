/*
 * Forward-only project-file mutation that renames the process types and names of USRP targets
 * still using the shared "USRP X310; 294xR; 295xR" naming to their "Old" variants. MutateForward
 * first runs every substring replacement in x310Matches over all attribute values. Only if one of
 * them changed something does it go on to the whole-value replacements in exactMatches, so
 * projects without such targets are left untouched. The version and date given to the constructor
 * are reported unchanged through the IXmlMutation properties.
 */
using NationalInstruments.DynamicProperties;
using System;
using System.Collections.Generic;
using System.Xml.Linq;


namespace NationalInstruments.SourceModel.Mutation
{
    public class Usrp120AConversionMutation : IXmlMutation
    {
        /// <summary>
        /// Supplied by the constructor and only read back through Version and DateAdded.
        /// </summary>
        private readonly Version _version;
        private readonly DateTime _date;

        // These do a partial match on the X310 target naming conventions. We only want to rename
        // X310 targets that this customer has used in their project.
        private readonly Tuple<string, string>[] x310Matches = new Tuple<string, string>[]
        {
            Tuple.Create("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R]USRP X310; 294xR; 295xR",
                "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940ROld]USRP-2940ROld/USRP X310; 294xR; 295xR"),
            Tuple.Create("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942R]USRP X310; 294xR; 295xR",
                "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942ROld]USRP-2942ROld/USRP X310; 294xR; 295xR"),
            Tuple.Create("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943R]USRP X310; 294xR; 295xR",
                "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943ROld]USRP-2943ROld/USRP X310; 294xR; 295xR"),
            Tuple.Create("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950R]USRP X310; 294xR; 295xR",
                "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950ROld]USRP-2950ROld/USRP X310; 294xR; 295xR"),
            Tuple.Create("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952R]USRP X310; 294xR; 295xR",
                "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952ROld]USRP-2952ROld/USRP X310; 294xR; 295xR"),
            Tuple.Create("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953R]USRP X310; 294xR; 295xR",
                "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953ROld]USRP-2953ROld/USRP X310; 294xR; 295xR"),
            // In the original names USRP-2940R_Andromeda and USRP-2940R had the same X310 name due to a bug in the UPV
            Tuple.Create("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R_Andromeda]USRP X310; 294xR; 295xR",
                "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R_Andromeda]USRP-2940R_Andromeda/USRP 294xR; 295xR 120 MSps")
        };

        // These will match all processes of this type, but we only want to modify targets they specifically have used.
        // And since we already match all targets by naming convention all other matches will be rejected because no X310 targets match.
        private readonly Tuple<string, string>[] exactMatches = new Tuple<string, string>[]
        {
            Tuple.Create("{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R", "{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940ROld"),
            Tuple.Create("{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942R", "{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942ROld"),
            Tuple.Create("{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943R", "{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943ROld"),
            Tuple.Create("{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950R", "{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950ROld"),
            Tuple.Create("{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952R", "{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952ROld"),
            Tuple.Create("{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953R", "{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953ROld"),
        };

        public Usrp120AConversionMutation(Version version, DateTime dateAdded)
        {
            _version = version;
            _date = dateAdded;
        }

        #region IXmlMutation Implementation

        public MutationAttributes Attributes
        {
            get { return MutationAttributes.Process; }
        }

        public Version Version
        {
            get { return _version; }
        }

        public DateTime DateAdded
        {
            get { return _date; }
        }

        /// <summary>
        /// Returns false with no change for non-project files or when no attribute contains a
        /// shared X310 name; otherwise it returns true after both passes. addedNamespaces is always
        /// null.
        /// </summary>
        public bool MutateForward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            addedNamespaces = null;

            if (!MutationHelpers.IsProjectFile(rootElement))
            {
                return false;
            }

            bool modified = false;

            // Example, with ns the USRP system model namespace: an attribute "[{ns}USRP-2942R]USRP
            // X310; 294xR; 295xR/..." becomes "[{ns}USRP-2942ROld]USRP-2942ROld/USRP X310; 294xR;
            // 295xR/...". The closing bracket in each search string keeps USRP-2940R from matching
            // USRP-2940R_Andromeda.
            foreach (Tuple<string, string> match in x310Matches)
            {
                modified |= MutateProcessName(rootElement, match.Item1, match.Item2);
            }
            
            // If none of the X310 matches exist then none are existing targets, so no need to
            // rename anything.
            if (!modified) return false;

            // This pass rewrites attributes whose whole value is a bare type name, such as
            // "{ns}USRP-2942R" to "{ns}USRP-2942ROld". Values such as "{ns}USRP-2940R_Andromeda",
            // or bracketed names from the first pass, are not equal to any key and stay as they
            // are.
            foreach (Tuple<string, string> exactMatch in exactMatches)
            {
                modified |= MutateExactProcessName(rootElement, exactMatch.Item1, exactMatch.Item2);
            }

            return true;
        }

        // Search target
        private bool MutateProcessName(XElement rootElement, string oldValue, string newValue)
        {
            // Replaces every occurrence of oldValue inside each attribute value of the root and
            // all its descendants, and returns true if any value changed; String.Replace matches
            // ordinally and case-sensitively.
            bool modified = false;

            // DescendantsAndSelf includes the root, so attributes on the project element itself
            // are searched too.
            foreach (XElement element in rootElement.DescendantsAndSelf())
            {
                foreach (XAttribute attribute in element.Attributes())
                {
                    if (attribute != null)
                    {
                        // perform the replacement
                        string updatedValue = attribute.Value.Replace(oldValue, newValue);

                        // Comparing before assigning means untouched attributes are not written,
                        // and the return value reflects real changes only.
                        if (attribute.Value != updatedValue)
                        {
                            modified = true;
                            attribute.Value = updatedValue;
                        }
                    }
                }
            }
            return modified;
        }

        /// <summary>
        /// Unlike MutateProcessName, this only rewrites attributes whose entire value equals
        /// oldValue, so longer values that contain it are left alone.
        /// </summary>
        private bool MutateExactProcessName(XElement rootElement, string oldValue, string newValue)
        {
            bool modified = false;

            foreach (XElement element in rootElement.DescendantsAndSelf())
            {
                foreach (XAttribute attribute in element.Attributes())
                {
                    if (attribute != null && attribute.Value.Equals(oldValue))
                    {
                        modified = true;
                        attribute.Value = newValue;
                    }
                }
            }
            return modified;
        }

        /// <summary>
        /// Forward-only: downgrading a project through this mutation throws NotSupportedException.
        /// </summary>
        public bool MutateBackward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
