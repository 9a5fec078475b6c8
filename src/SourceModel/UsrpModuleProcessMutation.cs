/*
 * Forward-only project-file mutation that inserts the board type name as a path segment in front
 * of the module name for USRP 294xR/295xR targets. MutateUsrpBoards passes thirteen fixed old/new
 * name pairs, one per target type, to MutateProcessNameChangeUtilities.MutateProcessName and
 * reports whether any of them changed the document. MutateForward runs it only on project files.
 * The resulting names match the second and third groups of prefixes that
 * UsrpMxiConnectorMutationD3 searches.
 */
using NationalInstruments.DynamicProperties;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Xml.Linq;

namespace NationalInstruments.SourceModel.Mutation
{
    public class UsrpModuleProcessMutation : IXmlMutation
    {
        /// <summary>
        /// Supplied by the constructor and only read back through Version and DateAdded.
        /// </summary>
        private readonly Version _version;
        private readonly DateTime _date;

        public UsrpModuleProcessMutation(Version version, DateTime dateAdded)
        {
            _version = version;
            _date = dateAdded;
        }

        /// <summary>
        /// Each pair keeps the module text and prefixes it with the type name from the brackets;
        /// for example, "[{ns}USRP-2940R]USRP 294xR; 295xR 120 MSps" becomes
        /// "[{ns}USRP-2940R]USRP-2940R/USRP 294xR; 295xR 120 MSps".
        /// </summary>
        private bool MutateUsrpBoards(XElement rootElement)
        {
            string oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R]USRP 294xR; 295xR 120 MSps";
            string newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R]USRP-2940R/USRP 294xR; 295xR 120 MSps";
            // The first result initializes modified. Later calls use |=, which always evaluates
            // its right side, so every pair is applied even after an earlier one matched.
            bool modified = MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942R]USRP 294xR; 295xR 120 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942R]USRP-2942R/USRP 294xR; 295xR 120 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943R]USRP 294xR; 295xR 120 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943R]USRP-2943R/USRP 294xR; 295xR 120 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950R]USRP 294xR; 295xR 120 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950R]USRP-2950R/USRP 294xR; 295xR 120 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952R]USRP 294xR; 295xR 120 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952R]USRP-2952R/USRP 294xR; 295xR 120 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953R]USRP 294xR; 295xR 120 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953R]USRP-2953R/USRP 294xR; 295xR 120 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            // Types ending in R120 are paired with the "200 MSps" module name, and each gets its
            // own full type name as the prefix.
            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R120]USRP 294xR; 295xR 200 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R120]USRP-2940R120/USRP 294xR; 295xR 200 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942R120]USRP 294xR; 295xR 200 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942R120]USRP-2942R120/USRP 294xR; 295xR 200 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943R120]USRP 294xR; 295xR 200 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943R120]USRP-2943R120/USRP 294xR; 295xR 200 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950R120]USRP 294xR; 295xR 200 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950R120]USRP-2950R120/USRP 294xR; 295xR 200 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952R120]USRP 294xR; 295xR 200 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952R120]USRP-2952R120/USRP 294xR; 295xR 200 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953R120]USRP 294xR; 295xR 200 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953R120]USRP-2953R120/USRP 294xR; 295xR 200 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            // USRP-2940R_Andromeda has its own bracketed type, and the USRP-2940R search string
            // closes its bracket right after the R, so that earlier pair cannot rewrite it.
            oldValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R_Andromeda]USRP 294xR; 295xR 120 MSps";
            newValue = "[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R_Andromeda]USRP-2940R_Andromeda/USRP 294xR; 295xR 120 MSps";
            modified |= MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue);

            // True if at least one of the thirteen pairs changed the document.
            return modified; 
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
        /// Returns false for non-project files without touching them, otherwise the result of
        /// MutateUsrpBoards; addedNamespaces is always null, as no namespace is introduced.
        /// </summary>
        public bool MutateForward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            addedNamespaces = null;

            if (!MutationHelpers.IsProjectFile(rootElement))
            {
                return false;
            }

            return MutateUsrpBoards(rootElement);
        }

        /// <summary>
        /// Forward-only: calling this throws NotSupportedException.
        /// </summary>
        public bool MutateBackward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
