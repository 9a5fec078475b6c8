/*
 * Forward-only mutation that leaves project XML unchanged but reports the MXI framework system
 * model namespace at version 4.0.0d0 as added. Non-project files return false, with
 * addedNamespaces left null.
 */
using NationalInstruments.DynamicProperties;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Xml.Linq;

namespace NationalInstruments.SourceModel.Mutation
{
    public class UsrpMxiConnectorMutation : IXmlMutation
    {
        private readonly Version _version;
        private readonly DateTime _date;

        public UsrpMxiConnectorMutation(Version version, DateTime dateAdded)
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

        public bool MutateForward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            addedNamespaces = null;

            if (!MutationHelpers.IsProjectFile(rootElement))
            {
                return false;
            }

            // The root element is not modified; returning true with this dictionary is how the
            // namespace addition is reported to the caller of MutateForward.
            addedNamespaces = new Dictionary<string, Version>()
                {
                    { "http://www.ni.com/Mxi.Framework.LabVIEW.Extensions/SystemModel", VersionExtensions.Parse("4.0.0d0") },
                };

            return true;
        }

        /// <summary>
        /// Downgrading is not supported and throws NotSupportedException.
        /// </summary>
        public bool MutateBackward(ref XElement rootElement, out IDictionary<string, Version> addedNamespaces)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
