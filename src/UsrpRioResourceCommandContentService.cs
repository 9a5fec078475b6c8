/*
 * Shows the USRP RIO resource name of the selected real-time FPGA target as text in the
 * configuration pane's identity group. The command has no execute handler. Its can-execute handler
 * finds the first UsrpRioRealTimeFpgaTargetKind content under the first selected discovery
 * content, then writes that content's resource name, or the not-available text, into the
 * parameter.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Composition;
using NationalInstruments.Controls.Shell;
using System.Diagnostics.CodeAnalysis;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.MetaDiagram.SourceModel;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Design;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemModel;
using NationalInstruments.Usrp.Resources;
using NationalInstruments.Usrp.SystemModel;
using NationalInstruments.Core;
using NationalInstruments.Design;

namespace NationalInstruments.Restricted.Usrp.SystemDiagram.Design
{
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", 
	Justification = "This class is instantiated by the Visual Studio extensibility framework.")]
	internal sealed class UsrpRioResourceCommandContentService : CommandContentService
	{
		/// <summary>
		/// The null execute handler leaves this static command for display only, filled in through
		/// its can-execute handler.
		/// </summary>
		static readonly ICommandEx UsrpRealTimeFpgaRioResourceNameCommand = new ShellSelectionRelayCommand
		(
            null,
			CanExecuteRioResourceNameCommand
		)
		{
			UIType = "textBox",
			LabelTitle = LocalizedStrings.UsrpRealTimeFpgaRioResourceNameCommand_Name,
			UniqueId = "InternalUSRPRIOAlias",
		};

		protected override void CreateConfigurationPaneCommandContentCore(ICommandPresentationContext context, ISystemModelContent content)
		{
			using (ConfigurationPaneExtensions.AddConfigurationPaneContent(context))
			{
				using (context.AddGroup(IdentityCommands.Group))
				{
					context.Add(UsrpRealTimeFpgaRioResourceNameCommand, StaticTextFactory.ForConfigurationPane);
				}
			}
		}

		/// <summary>
		/// Returns true in every case. If there is no discovery content, no matching target or no
		/// resource name value, commandValue stays null and the text falls back to
		/// IdentityCommands.ValueNotAvailable.
		/// </summary>
		private static bool CanExecuteRioResourceNameCommand(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site)
		{
			string commandValue = null;
			var discoveryContent = selection.FindSelectedDiscoveryContents().FirstOrDefault();
			if (discoveryContent != null)
			{
				var usrpRioContent = discoveryContent.SelfAndDescendantContent.
					OfKind<UsrpRioRealTimeFpgaTargetKind>().FirstOrDefault();
				if (usrpRioContent != null)
				{
					usrpRioContent.TryGetValue(UsrpSymbols.UsrpRioResourceName, out commandValue);
				}
			}

			TextCommandParameter.SetText(parameter, commandValue ?? IdentityCommands.ValueNotAvailable);
			return true;
		}
	}
}
