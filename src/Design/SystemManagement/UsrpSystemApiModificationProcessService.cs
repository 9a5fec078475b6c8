/*
 * Keeps USRP content in step with the real device as the system API discovers it. On a discovery
 * update, the RIO resource name symbol on the content is refreshed from the bag's first driver
 * item name. No change is ever written back to the device's property bag, and every change mode is
 * refused for deployment.
 */
using NationalInstruments.Fpga.Hardware;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemApi.SystemManagement;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using NationalInstruments.Usrp.SystemModel;

namespace NationalInstruments.Usrp.SystemDesigner.SystemManagement
{
   /// <summary>
   /// Synchronizes content, based on changes to the real device discovered via system API.
   /// </summary>
   internal class UsrpSystemApiModificationProcessService : SystemApiResourceChangeService
   {
      protected override void UpdateContentFromBag(ISystemApiBackEnd backEnd, ISystemModelContent content, IReadOnlyPropertyBag bag, IDiscoveryModificationHelper helper)
      {
         helper.UpdateSymbolFromBag(bag, AttributeTag.DriverItemName0, UsrpSymbols.UsrpRioResourceName, content);
      }

      /// <summary>
      /// The body is empty, so a requested resource change leaves the bag as it was.
      /// </summary>
      protected override void ApplyChangeToBag(ISystemApiBackEnd backEnd, ResourceChangeDescriptor changeDescriptor, PropertyBag bag, IResourceChangeHelper helper)
      {
      }

      protected override bool SupportsChangeModeForDeployment(ResourceChangeMode mode)
      {
         // Returns false whatever mode is passed, so no change mode is supported at deployment.
         return false;
      }
   }
}
