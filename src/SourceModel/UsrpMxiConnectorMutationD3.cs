/*
 * Forward-only project-file mutation that renames the MXI CopperG1X4Def connector named "Upstream"
 * to "PCIe x4 (Upstream)" under nineteen known USRP bus-and-device path prefixes.
 * MutateUsrpMxiConnectors builds each old and new name by appending the connector segment to a
 * prefix. It passes each pair to MutateProcessNameChangeUtilities.MutateProcessName and returns
 * whether any prefix produced a change.
 */
using NationalInstruments.DynamicProperties;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Xml.Linq;

namespace NationalInstruments.SourceModel.Mutation
{
    public class UsrpMxiConnectorMutationD3 : IXmlMutation
    {
        /// <summary>
        /// Supplied by the constructor and only read back through Version and DateAdded.
        /// </summary>
        private readonly Version _version;
        private readonly DateTime _date;

        public UsrpMxiConnectorMutationD3(Version version, DateTime dateAdded)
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

        private bool MutateUsrpMxiConnectors(XElement rootElement)
        {
            // Prefixes cover three naming forms: the shared "USRP X310; 294xR; 295xR" name, the
            // 120 MSps name with the type name as a leading segment, and the 200 MSps name for
            // R120 types. The Andromeda type is added as a single extra prefix.
            List<string> X310BusAndDevicePaths = new List<string>();
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R]USRP X310; 294xR; 295xR/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942R]USRP X310; 294xR; 295xR/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943R]USRP X310; 294xR; 295xR/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950R]USRP X310; 294xR; 295xR/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952R]USRP X310; 294xR; 295xR/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953R]USRP X310; 294xR; 295xR/");

            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R]USRP-2940R/USRP 294xR; 295xR 120 MSps/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942R]USRP-2942R/USRP 294xR; 295xR 120 MSps/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943R]USRP-2943R/USRP 294xR; 295xR 120 MSps/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950R]USRP-2950R/USRP 294xR; 295xR 120 MSps/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952R]USRP-2952R/USRP 294xR; 295xR 120 MSps/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953R]USRP-2953R/USRP 294xR; 295xR 120 MSps/");

            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R120]USRP-2940R120/USRP 294xR; 295xR 200 MSps/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2942R120]USRP-2942R120/USRP 294xR; 295xR 200 MSps/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2943R120]USRP-2943R120/USRP 294xR; 295xR 200 MSps/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2950R120]USRP-2950R120/USRP 294xR; 295xR 200 MSps/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2952R120]USRP-2952R120/USRP 294xR; 295xR 200 MSps/");
            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2953R120]USRP-2953R120/USRP 294xR; 295xR 200 MSps/");

            X310BusAndDevicePaths.Add("[{http://www.ni.com/SystemDesigner/Usrp/SystemModel}USRP-2940R_Andromeda]USRP-2940R_Andromeda/USRP 294xR; 295xR 120 MSps/");


            // Example: prefix "[{ns}USRP-2942R]USRP X310; 294xR; 295xR/" gives old
            // "...295xR/[{mxi}CopperG1X4Def]Upstream" and new "...295xR/[{mxi}CopperG1X4Def]PCIe
            // x4 (Upstream)". Each prefix ends with "/", so the connector is joined as its child
            // segment.
            bool modified = false;
            foreach (string partialPath in X310BusAndDevicePaths)
            {
                string oldValue = partialPath + "[{http://www.ni.com/Mxi.Framework.LabVIEW.Extensions/SystemModel}CopperG1X4Def]Upstream";
                string newValue = partialPath + "[{http://www.ni.com/Mxi.Framework.LabVIEW.Extensions/SystemModel}CopperG1X4Def]PCIe x4 (Upstream)";

                // The call sits left of || so it runs for every prefix; with modified on the left,
                // the first hit would short-circuit and skip the remaining prefixes.
                modified = MutateProcessNameChangeUtilities.MutateProcessName(rootElement, oldValue, newValue, true) || modified;
            }

            return modified;
        }

        /// <summary>
        /// Non-project files return false untouched; addedNamespaces is always null, as this
        /// mutation only renames.
        /// </summary>
        public bool MutateForward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            addedNamespaces = null;

            if (!MutationHelpers.IsProjectFile(rootElement))
            {
                return false;
            }

            return MutateUsrpMxiConnectors(rootElement);
        }

        /// <summary>
        /// Forward-only: throws NotSupportedException.
        /// </summary>
        public bool MutateBackward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
