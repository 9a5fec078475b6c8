/*
 * Keeps the backing clip of each X410 daughter-board socket in step with accessories moving
 * between slots. Execute walks the transaction's owner changes and resolves the system model
 * facade for each changed process. For an accessory, it creates the accessory's compatible clip
 * under the socket that matches its new slot, and removes the clip from its old slot's socket.
 * CorrespondingDaughterBoardSocket finds the matching socket by position.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Xml.Linq;
using NationalInstruments.Fpga.SourceModel;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.Interop;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Design;
using NationalInstruments.SourceModel.Persistence;
using NationalInstruments.SystemDesigner.SourceModel;
using NationalInstruments.Usrp.SystemModel;

namespace NationalInstruments.Restricted.Usrp.SystemDesigner.SystemModel.Rules
{
	/// <summary>
	/// This <see cref="FilteredRule"/> listens for changes to the <see cref="UsrpX410DaughterBoardClipKind"/> or the
	/// <see cref="UsrpX410DaughterBoardSlotKind"/> in order to replace the correct backing UsrpClip.
	/// </summary>
	[Export(typeof(FilteredRule))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class UsrpDaughterBoardChangeRule : FilteredRule
	{
		/// <inheritdoc/>
		public override void Execute(IProvideFilteredTransactionCaches provider)
		{
			// Only owner changes are read, so the rule reacts to processes changing parent and to
			// nothing else.
			var systemModelOwnerChanges = provider.QueryFilter<SystemModelOwnerChangeFilteredTransactionCache>().Changes;

			//Walk through content that was changed
			foreach (var ownerChange in systemModelOwnerChanges)
			{
				var process = ownerChange.Target as IProcess;

				if (process == null)
				{
					continue;
				}

				var systemDevice = process.FindSystemModelFacade();

				// If the device tree item doesn't exist on this system, this
				// device is irrelevant
				if (systemDevice == null)
				{
					// When the process yields no facade, its old owner is tried instead, so an
					// accessory leaving a slot still has a device to clean up in.
					var potentialProcess = ownerChange.OldOwner as IProcess;
					if (potentialProcess == null)
					{
						continue;
					}

					systemDevice = potentialProcess.FindSystemModelFacade();
					if (systemDevice == null)
					{
						continue;
					}
				}

				if (process.IsKind<UsrpX410DaughterBoardAccessoryKind>())
				{
					if (ownerChange.NewOwner != null && ownerChange.NewOwner.IsKind<UsrpX410DaughterBoardSlotKind>())
					{
						IProcess daughterBoardSlot = ownerChange.NewOwner as IProcess;
						IProcess daughterBoardSocket = CorrespondingDaughterBoardSocket(daughterBoardSlot);

						XName compatibleDaughterBoardClip;
						// The clip is created only when the accessory names a compatible clip;
						// otherwise the socket keeps its existing clip reference.
						if (process.TryGetValue(UsrpSymbols.CompatibleDaughterBoardClip, out compatibleDaughterBoardClip) && compatibleDaughterBoardClip != null)
						{
							var daughterBoardClip = systemDevice.Instantiate(compatibleDaughterBoardClip, daughterBoardSocket);
							daughterBoardSocket.SetValue(FpgaResourceSymbols.ClipReference, daughterBoardClip);
						}
					}
					// A move between two slots runs both branches. It creates the new socket's
					// clip first, then removes the old socket's clip and resets that socket's clip
					// reference to its catalog value.
					if (ownerChange.OldOwner != null && ownerChange.OldOwner.IsKind<UsrpX410DaughterBoardSlotKind>())
					{
						IProcess daughterBoardSlot = ownerChange.OldOwner as IProcess;
						IProcess daughterBoardSocket = CorrespondingDaughterBoardSocket(daughterBoardSlot);
						if (daughterBoardSocket != null)
						{
							var daughterBoardClip = daughterBoardSocket.Subprocesses.OfKind<UsrpX410DaughterBoardClipKind>().FirstOrDefault();
							systemDevice.RemoveContent(daughterBoardClip);
							systemDevice.ResetToCatalogValue(daughterBoardSocket, FpgaResourceSymbols.ClipReference);
						}
					}
				}
			}
		}

		/// <summary>
		/// Pairs a slot with a socket by position within the enclosing X400 device. A slot at index
		/// 1 among the device's slot descendants maps to the socket at index 1 among its socket
		/// descendants, so slots and sockets must be enumerated in the same order. A null slot
		/// returns null.
		/// </summary>
		private IProcess CorrespondingDaughterBoardSocket(IProcess daughterBoardSlot)
		{
			if (daughterBoardSlot != null)
			{
				var container = daughterBoardSlot.SelfAndAncestorProcesses.OfKind<UsrpX400FpgaExternalDeviceKind>().FirstOrDefault();
				var idx = container.SelfAndDescendantProcesses.OfKind<UsrpX410DaughterBoardSlotKind>().IndexOf(daughterBoardSlot);
				return container.SelfAndDescendantProcesses.OfKind<UsrpX410DaughterBoardClipSocketKind>().ElementAt(idx);
			}
			return null;
		}
	}
}
