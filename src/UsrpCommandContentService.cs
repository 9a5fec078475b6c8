/*
 * Builds the configuration pane entries for USRP clip sockets. Each clip socket under the given
 * content is paired with a clip slot, and for each pair a choice command is added that lists the
 * clips the slot can adopt; the clock mapping command is also added when the slot asks for it.
 * Each choice command belongs to a UsrpClipConfigurationCommandHelper, which holds the socket,
 * slot and clip kind it was made for. Its can-execute handler fills the choice list and marks the
 * clip now in the slot. Its execute handler swaps the clip inside one transaction and then selects
 * the document content again.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Globalization;
using System.Xml.Linq;
using NationalInstruments.Composition;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Design;
using NationalInstruments.Fpga.SourceModel;
using NationalInstruments.Fpga.SystemDiagram.Design;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.Restricted.Usrp.SystemModel;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Design;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.Usrp.Resources;
using NationalInstruments.Usrp.SystemModel;
using NationalInstruments.Core;

namespace NationalInstruments.Restricted.Usrp.SystemDiagram.Design
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", 
		Justification = "This class is instantiated by the Visual Studio extensibility framework.")]
	internal sealed class UsrpCommandContentService : CommandContentService
	{
		#region UsrpCommands
		/// <summary>
		/// Static group command, used here only as the heading passed to AddGroup for every
		/// socket's clip command.
		/// </summary>
		public static readonly ICommandEx UsrpSocketedClipGroupCommand = new ShellRelayCommand
		{
			LabelTitle = LocalizedStrings.UsrpSocketedClipGroupCommand_Name,
			UniqueId = ContextHelpHelper.CreateCommandHelpId("UsrpCommandContentService", "UsrpSocketedClipGroupCommand"),
			Weight = 0.121,
		};

		protected override void CreateConfigurationPaneCommandContentCore(ICommandPresentationContext context, ISystemModelContent content)
		{
			using (context.AddConfigurationPaneContent())
			{
				using (context.AddGroup(UsrpSocketedClipGroupCommand))
				{
					var clipSockets = content.SelfAndDescendantContent.OfKind<UsrpClipSocketKind>();
					var clipSlots = content.SelfAndDescendantContent.OfKind<UsrpClipSlotKind>();

					// Sockets and slots are matched by position: the first socket found is paired
					// with the first slot, and so on. The pairing is only right if both sequences
					// come back in the same order.
					foreach (var clipSocketAndSlot in clipSockets.Zip(clipSlots))
					{
						var clipSocket = clipSocketAndSlot.Key as IProcess;
						var clipSlot = clipSocketAndSlot.Value as IProcess;

						var clipFactory = clipSlot!.QueryService<IProcessFactoryService>().FirstOrDefault();
						// If the slot has no factory service, or its factory yields no adoptable
						// kinds, UsrpClipKind.Name is used. The builder registers UsrpClipSlotKind
						// with a factory whose only adoptable kind is UsrpClipKind, so for plain
						// clip slots both paths give the same kind.
						var clipKind = clipFactory?.GetAdoptableKinds(clipSlot)?.FirstOrDefault()
							?? UsrpClipKind.Name;
						var clipCommand = new UsrpClipConfigurationCommandHelper(clipSocket, clipSlot, clipKind);
						context.Add(clipCommand.Command, ChoiceComboBoxFactory.ForConfigurationPane);

						// A slot without a SlotRequiresClockMapping value counts as not needing
						// one, so the clock mapping command appears only when the value is present
						// and true.
						var slotRequiresClockMapping = clipSlot.TryGetValue(UsrpSymbols.SlotRequiresClockMapping, out bool requiresClockMapping) ? requiresClockMapping : false;
						if (slotRequiresClockMapping)
						{
							context.Add(FpgaResourceCommands.EditClockMappingCommand);
						}

					}
				}
			}
		}

		/// <summary>
		/// Provides CommandEx instances for user to specify a UsrpClipKind for a USRP Clip Socket.
		/// </summary>
		/// <remarks>The choices available for a clip socket are dependent on the clip socket's
		/// associated clip slot.</remarks>
		private class UsrpClipConfigurationCommandHelper
		{
			/// <summary>
			/// Socket, slot and clip kind are fixed at construction, so the command acts on the
			/// pair it was created for; only the device comes from the current selection.
			/// </summary>
			private readonly IProcess _clipSocket;
			private readonly IProcess _clipSlot;
			private readonly KindName _clipKind;

			public UsrpClipConfigurationCommandHelper(IProcess clipSocket, IProcess clipSlot, KindName clipKind)
			{
				_clipSocket = clipSocket;
				_clipSlot = clipSlot;
				_clipKind = clipKind;
				// The label is the slot's alias followed by the localized suffix, formatted with
				// the invariant culture. Multiple selection is off, and both handlers use only the
				// first selected item that provides system document content.
				Command = new ShellSelectionRelayCommand(ExecuteClipConfigurationCommand, CanExecuteClipConfigurationCommand)
				{
					UIType = "choice",
					LabelTitle = string.Format(CultureInfo.InvariantCulture,
						"{0} {1}",
						_clipSlot.AliasName,
						LocalizedStrings.ConfigurationCommandSuffix),
					UniqueId = ContextHelpHelper.CreateCommandHelpId("UsrpCommands", "UsrpClipConfigurationCommandHelper"),
					SupportsMultipleSelection = false,
				};
			}

			public ICommandEx Command { get; }

			private void ExecuteClipConfigurationCommand(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
			{
				var viewModel = selection.OfType<IProvideSystemDocumentContent>().First();
				var device = viewModel.SystemModelContent as IProcess;

				// Nothing is changed unless the selected device is rooted.
				if (device!.IsRooted())
				{
					var facade = device.FindSystemModelFacade();
					// Nearest process of one of the three external device kinds, starting at the
					// device itself and walking up. It is passed to SetDefaultClockMapping and is
					// null if none matches.
					var deviceProcess = device.SelfAndAncestorProcesses.FirstOrDefault(x =>
						x.IsKind<FpgaExternalDeviceKind>() ||
						x.IsKind<UsrpRioRealTimeFpgaExternalDeviceKind>() ||
						x.IsKind<UsrpX400FpgaExternalDeviceKind>());
					// Only direct subprocesses of the slot are searched for the clip being
					// replaced.
					var oldClip = _clipSlot.Subprocesses.OfKind<IProcess>(_clipKind).FirstOrDefault();
					// Null when the blank entry is chosen; the old clip is then removed and no new
					// one is added.
					var newClip = ChoiceCommandParameter.GetChosen(parameter) as XName;

					// BeginInvoke to allow the command drop down UI to close.
					host.BeginInvoke(() =>
					{
						// Removing the old clip, resetting the socket's ClipReference,
						// instantiating the new clip and setting its clock mapping are all
						// committed together as one transaction.
						using (var transaction = facade.TransactionManager.BeginTransaction("Switch clips"))
						{
							if (oldClip != null)
							{
								facade.RemoveContent(oldClip);
								facade.ResetToCatalogValue(_clipSocket, FpgaResourceSymbols.ClipReference);
							}

							if (newClip != null)
							{
								var clip = facade.Instantiate(newClip, _clipSlot);
								_clipSocket.SetValue(FpgaResourceSymbols.ClipReference, clip);
								UsrpClipDefinitionService.SetDefaultClockMapping(clip, deviceProcess);
							}

							transaction.Commit();
						}

						// After the swap the selection is cleared and the document content is
						// selected again.
						var selectionTool = SelectionToolViewModel.GetSelectionTool(viewModel);
						if (selectionTool != null)
						{
							selectionTool.DeselectAll();
							selectionTool.SelectItem(viewModel.SystemDocumentContent, true);
						}

					}, "ExecuteClipConfigurationCommand");
				}				
			}

			/// <summary>
			/// Always returns true. The choice list is filled only when the parameter is a
			/// ChoiceCommandParameter whose Choices is still null, so a list that is already filled
			/// is left untouched.
			/// </summary>
			private bool  CanExecuteClipConfigurationCommand(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
			{
				if (parameter is ChoiceCommandParameter choiceCommandParameter &&
					choiceCommandParameter.Choices == null)
				{
					XName chosen = null;
					var viewModel = selection.OfType<IProvideSystemDocumentContent>().FirstOrDefault();
					var device = viewModel.SystemModelContent as IProcess;

					var choices = new List<ChoiceCommandParameterChoice>();

					if (device!.IsRooted())
					{
						// Searches the slot and all its descendants, unlike the execute handler's
						// direct-subprocess lookup, to find the clip to mark as chosen.
						var currentClip = _clipSlot.SelfAndDescendantProcesses.OfKind<IProcess>(_clipKind).FirstOrDefault();
						if (currentClip != null)
						{
							chosen = currentClip.GetCatalogItemName();
							// A null entry goes first only when a clip is present, giving a way to
							// empty the slot; its null value reaches the execute handler as
							// newClip.
							choices.Add(new ChoiceCommandParameterChoice(null, null, null));
						}

						foreach (var item in _clipSlot.ProcessFactory.AdoptableCatalogItems(device))
						{
							// The display name is the ModelName of the first root process of the
							// catalog item.
							var displayName = device.FindCatalog().GetItem(item).RootProcesses().First().GetValue<string>(NationalInstruments.SystemModel.Symbols.ModelName);
							choices.Add(new ChoiceCommandParameterChoice(item, null, displayName));
						}
					}
					// When the device is not rooted, the list stays empty and nothing is chosen.
					choiceCommandParameter.Choices = choices;
					choiceCommandParameter.Chosen = chosen;
				}
				return true;
			}
		}
		#endregion
	}
}
