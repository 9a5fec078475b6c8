using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.LabVIEW.SourceModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemManagement;

namespace NationalInstruments.Usrp.SystemModel
{
    /// <summary>
    /// This class provides creation services for System API discovery content.
    /// This particular plugin will support FPGA resources discovered by Measurement and Automation which are USRP resources
    /// </summary>
    [Export(typeof(IDiscoveryCreationService<ISystemApiBackEnd>))]
    [ExportMetadata("SupportedTags", new string[] { "ni-rio" })]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal sealed class UsrpDiscoveryCreationService : IDiscoveryCreationService<ISystemApiBackEnd>
    {
        public IEnumerable<string> SupportedTags
        {
            // This must list the same tags as the SupportedTags export metadata on the class. A
            // new array is returned on each call.
            get { return new string[] { "ni-rio" }; }
        }

        private static UsrpTargetInfo GetUsrpRioDeviceInfo(NationalInstruments.SystemModel.HardwareIdentifier deviceId)
        {
            // The first catalog entry whose identifiers match numerically wins. Null means the
            // identifier is not a known USRP RIO.
            return UsrpCatalogItems.FpgaUsrpRioNameAliasValues.FirstOrDefault(r => r.ProductIdentifiers.Contains(deviceId, NationalInstruments.SystemModel.HardwareIdentifierComparer.ByNumeric));
        }

        private static int GetNumberOfUnassociatedUsrpRioDevices(ISystemApiBackEnd backEnd, IDiscoveryCreationHelper helper)
        {
            // This counts known USRP RIO resources that have no associated content yet. The
            // resource being processed is included if it is still unassociated.
            return backEnd.GetResourcesWhere(x => GetUsrpRioDeviceInfo(x.GetHardwareIdentifier()) != null).Where(x => helper.GetAssociatedContentForResource(x) == null).Count();
        }

        public void CreateContentForResource(ISystemApiBackEnd backEnd, IDiscoveryResource resource, IDiscoveryCreationHelper helper)
        {
            IReadOnlyPropertyBag resourcePropertyBag = backEnd.GetBagForResource(resource);
            var deviceId = resourcePropertyBag.GetHardwareIdentifier();
            // A resource without a hardware identifier gets no content.
            if (deviceId == null)
            {
                return;
            }

            UsrpTargetInfo deviceInfo = GetUsrpRioDeviceInfo(deviceId);
            // For an unknown device, nothing is created or associated.
            if (deviceInfo == null)
            {
                return;
            }

            var systemRootPropertyBag = backEnd.GetBagForResource(backEnd.SystemResource);
            // This defaults to 0 when the system reports no model number. The value is then
            // compared against the real-time USRP product ids.
            SysProperty systemProductId = systemRootPropertyBag.GetPropertyOrDefault(AttributeTag.ModelNumber, 0);

            // Check to see if the device is a real time USRP.
            // If the system is a real-time controller and it only has one unassociated USRP RIO device then assume the device is a real-time USRP.
            // so that the (FPGA) resource can be linked up to real-time diagram
            if (UsrpCatalogItems.RealTimeFpgaUsrpRio160NameAliasValues.Any(x => x.ProductIdentifiers.Any(y => ((SysProperty)y.ProductId) == systemProductId)) &&
                GetNumberOfUnassociatedUsrpRioDevices(backEnd, helper) == 1)
            {
                // Both conditions must hold: the system model matches a real-time USRP, and
                // exactly one USRP RIO is unassociated. With two or more unassociated devices,
                // each one takes the else branch.
                var systemContent = helper.GetAssociatedContentForResource(backEnd.SystemResource);
                if (systemContent == null)
                {
                    // With no system content, the resource stays unassociated. The else branch is
                    // not used as a fallback.
                    return;
                }

                // Locate the real-time FPGA target associated with the controller. If found, then associate the resource with the target's bitfile.
                var targetContent = systemContent.SelfAndDescendantContent.OfKind<UsrpRioRealTimeFpgaTargetKind>().FirstOrDefault();
                // With no real-time FPGA target under the system, the resource also stays
                // unassociated.
                if (targetContent == null)
                {
                    return;
                }

                // This links the resource to the existing target rather than creating content.
                // Only the first matching target is used.
                helper.AssociateResourceWithExistingContent(resource, targetContent, "InternalUSRP");
            }
            else
            {
                // New content is built from the matched catalog entry and named by the resource's
                // discovery address.
                helper.CreateContentForResource(resource, deviceInfo.CatalogXName, resourcePropertyBag.GetDiscoveryAddressItemUniqueName());
            }
        }
    }
}
