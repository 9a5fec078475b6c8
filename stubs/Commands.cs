// Stand-in for LabVIEW NXG, the host program that loads the plug-in: the commands of the configuration
// pane (relay commands, choice and text parameters, groups) and the command content services.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Composition;
using NationalInstruments.Design;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Composition
{
    public interface ICompositionHost
    {
        /// <summary>Runs the action later, once the current UI work is done.</summary>
        void BeginInvoke(Action action, string name);
    }
}

namespace NationalInstruments.Design
{
    /// <summary>Something the user can select.</summary>
    public interface IViewModel
    {
    }

    public sealed class DocumentEditSite
    {
    }

    public static class ContextHelpHelper
    {
        public static string CreateCommandHelpId(string owner, string command) => owner + "." + command;
    }
}

namespace NationalInstruments.Shell
{
    public interface ICommandEx
    {
        string LabelTitle { get; }

        string UniqueId { get; }
    }

    public interface ICommandParameter
    {
    }

    public class ShellRelayCommand : ICommandEx
    {
        public string LabelTitle { get; set; }

        public string UniqueId { get; set; }

        public double Weight { get; set; }

        /// <summary>How the command shows: choice, textBox, or a plain command.</summary>
        public string UIType { get; set; }
    }

    /// <summary>A command that works on the selection.</summary>
    public class ShellSelectionRelayCommand : ShellRelayCommand
    {
        private readonly Action<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite> _execute;
        private readonly Func<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite, bool> _canExecute;

        public ShellSelectionRelayCommand(
            Action<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite> execute,
            Func<ICommandParameter, IEnumerable<IViewModel>, ICompositionHost, DocumentEditSite, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool SupportsMultipleSelection { get; set; }

        public bool CanExecute(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site) => _canExecute == null || _canExecute(parameter, selection, host, site);

        public void Execute(ICommandParameter parameter, IEnumerable<IViewModel> selection, ICompositionHost host, DocumentEditSite site) => _execute?.Invoke(parameter, selection, host, site);
    }

    public sealed class ChoiceCommandParameterChoice
    {
        public ChoiceCommandParameterChoice(object value, object image, string displayName)
        {
            Value = value;
            Image = image;
            DisplayName = displayName;
        }

        public object Value { get; }

        public object Image { get; }

        public string DisplayName { get; }
    }

    /// <summary>The parameter of a choice command: its choices and the chosen value.</summary>
    public sealed class ChoiceCommandParameter : ICommandParameter
    {
        public IList<ChoiceCommandParameterChoice> Choices { get; set; }

        public object Chosen { get; set; }

        public static object GetChosen(ICommandParameter parameter) => (parameter as ChoiceCommandParameter)?.Chosen;
    }

    /// <summary>The parameter of a text command.</summary>
    public sealed class TextCommandParameter : ICommandParameter
    {
        public string Text { get; set; }

        public static void SetText(ICommandParameter parameter, string text) => ((TextCommandParameter)parameter).Text = text;
    }

    /// <summary>How a command shows in the configuration pane.</summary>
    public sealed record CommandVisualFactory(string Name);

    public static class ChoiceComboBoxFactory
    {
        public static readonly CommandVisualFactory ForConfigurationPane = new CommandVisualFactory("ChoiceComboBox");
    }

    public static class StaticTextFactory
    {
        public static readonly CommandVisualFactory ForConfigurationPane = new CommandVisualFactory("StaticText");
    }

    public static class IdentityCommands
    {
        public static readonly ICommandEx Group = new ShellRelayCommand { LabelTitle = "Identity", UniqueId = "IdentityGroup" };

        public const string ValueNotAvailable = "Not available";
    }
}

namespace NationalInstruments.MetaDiagram.Design
{
    /// <summary>Where command content services put their commands.</summary>
    public interface ICommandPresentationContext
    {
        IDisposable AddContent(string placement);

        IDisposable AddGroup(ICommandEx group);

        void Add(ICommandEx command, CommandVisualFactory visualFactory = null);
    }

    public static class ConfigurationPaneExtensions
    {
        public static IDisposable AddConfigurationPaneContent(this ICommandPresentationContext context) => context.AddContent("ConfigurationPane");
    }

    /// <summary>Adds the commands of a kind of content to the configuration pane.</summary>
    public abstract class CommandContentService
    {
        public void CreateConfigurationPaneCommandContent(ICommandPresentationContext context, ISystemModelContent content) => CreateConfigurationPaneCommandContentCore(context, content);

        protected virtual void CreateConfigurationPaneCommandContentCore(ICommandPresentationContext context, ISystemModelContent content)
        {
        }
    }

    /// <summary>The selection tool of a document; documents without one have none.</summary>
    public sealed class SelectionToolViewModel
    {
        public static SelectionToolViewModel GetSelectionTool(object viewModel) => null;

        public void DeselectAll()
        {
        }

        public void SelectItem(object item, bool select)
        {
        }
    }

    /// <summary>The host's configuration pane: the groups and commands the services add, in order.</summary>
    public sealed class ConfigurationPane : ICommandPresentationContext
    {
        public List<(ICommandEx Group, List<(ICommandEx Command, CommandVisualFactory Factory)> Commands)> Groups { get; } = new List<(ICommandEx, List<(ICommandEx, CommandVisualFactory)>)>();

        public IDisposable AddContent(string placement) => new Scope();

        public IDisposable AddGroup(ICommandEx group)
        {
            Groups.Add((group, new List<(ICommandEx, CommandVisualFactory)>()));
            return new Scope();
        }

        public void Add(ICommandEx command, CommandVisualFactory visualFactory = null) => Groups.Last().Commands.Add((command, visualFactory));

        private sealed class Scope : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}

namespace NationalInstruments.Fpga.SystemDiagram.Design
{
    public static class FpgaResourceCommands
    {
        public static readonly ICommandEx EditClockMappingCommand = new ShellRelayCommand { LabelTitle = "Edit Clock Mapping", UniqueId = "EditClockMapping" };
    }

    public sealed class ClockGatingCommandContentService : CommandContentService
    {
    }
}

namespace NationalInstruments.RealTime.SystemDiagram.Design
{
    public sealed class PrototypeRealTimeTargetCommandContentService : CommandContentService
    {
    }
}
