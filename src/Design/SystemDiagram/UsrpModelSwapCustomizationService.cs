/*
 * Rebuilds USRP CLIP content after a model swap. Clip sockets and clip slots are gathered from the
 * new process and handled as pairs. For each socket that holds a CLIP reference, the old content's
 * catalog item name is used to instantiate new content under the paired slot. The socket is then
 * repointed at that content, and a default clock mapping is applied to it.
 */
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.Restricted.Usrp.SystemModel;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.Usrp.SystemModel;

namespace NationalInstruments.Usrp.SystemDesigner.SystemDiagram
{
   internal class UsrpModelSwapCustomizationService : ModelSwapCustomizationService
   {
      public override void PostModelSwap(IProcess newProcess, object memento)
      {
         var clipSockets = newProcess.SelfAndDescendantContent.OfKind<UsrpClipSocketKind>();
         var slots = newProcess.SelfAndDescendantContent.OfKind<UsrpClipSlotKind>();

         foreach (var clipSocketAndSlot in clipSockets.Zip(slots))
         {
            var clipSocket = clipSocketAndSlot.Key as IProcess;
            var slot = clipSocketAndSlot.Value as IProcess;

            ISystemModelContent content;
            // A socket with no CLIP reference is skipped, and its paired slot gets no new content.
            if (clipSocket.TryGetValue(FpgaResourceSymbols.ClipReference, out content))
            {
               var catalogItemName = CatalogItemUtilities.GetCatalogItemName(content);
               var newContent = newProcess.FindSystemModelFacade().Instantiate(catalogItemName, slot);
               clipSocket.SetValue(FpgaResourceSymbols.ClipReference, newContent);

               // The clock mapping is applied to the new content, not to the content the socket
               // referred to before the swap.
               UsrpClipDefinitionService.SetDefaultClockMapping(newContent, newProcess);
            }
         }
      }
   }
}
