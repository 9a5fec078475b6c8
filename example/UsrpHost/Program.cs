// The host's part: composes the USRP plug-in through MEF, as LabVIEW NXG does, and runs one command per job.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NationalInstruments;
using NationalInstruments.Composition;
using NationalInstruments.Core;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Fpga.SystemModel;
using NationalInstruments.MetaDiagram.Design;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.SystemApi;
using NationalInstruments.SystemDiagram.Design;
using NationalInstruments.SystemDiagram.SourceModel;
using NationalInstruments.SystemManagement;
using NationalInstruments.SystemModel;
using NationalInstruments.SystemModel.SourceModel;

// Only the leading run of "--enable TOGGLE" pairs is read as toggles. For example, "--enable A
// --enable B palette" gives toggles [A, B] and the command "palette". If "--enable" is the last
// argument, it adds nothing, because TryDequeue finds no value after it. An "--enable" that comes
// after the command stays in the command's own arguments.
var toggles = new List<string>();
var arguments = new Queue<string>(args);
while (arguments.Count > 0 && arguments.Peek() == "--enable")
{
    arguments.Dequeue();
    if (arguments.TryDequeue(out var toggle))
    {
        toggles.Add(toggle);
    }
}
// When only toggles were given, or nothing at all, the usage text is printed and the exit code is
// 2. That is the same code used for an unknown command.
if (arguments.Count == 0)
{
    Console.Error.WriteLine("usage: UsrpHost [--enable TOGGLE]... palette | build NAME | migrate FILE FROM-VERSION | discover SYSTEM-MODEL NAME=PRODUCT-ID... | filter DEVICE-CLASS OS-ARCHITECTURE | compile DEVICE [--clip CLIP] [--dram] | check NAME | configure DEVICE [CLIP|none] | swap DEVICE NEW-DEVICE CLIP | daughterboard SLOT | describe DEVICE [--clip CLIP]");
    return 2;
}

// The plug-in assembly is loaded by name and handed to the host together with the toggles. Every
// command below goes through this one host.
var host = new PluginHost(Assembly.Load("NationalInstruments.Usrp.Plugin"), toggles);
var command = arguments.Dequeue();
// The commands read their arguments from this list by position. rest[0] is the first word after
// the command.
var rest = arguments.ToList();
// Returns the word that follows the first occurrence of the option name. It returns null when the
// name is missing or is the last word. For example, with ["USRP-2940R", "--clip", "C"], i is 1 and
// the result is "C". With ["USRP-2940R", "--clip"], the result is null.
string Option(string name) => rest.IndexOf(name) is var i && i >= 0 && i + 1 < rest.Count ? rest[i + 1] : null;
// The XNames built here are all made in this namespace: clip choices, the swap target and the
// daughterboard kind.
const string UsrpNamespace = "http://www.ni.com/SystemDesigner/Usrp/SystemModel";

try
{
    switch (command)
    {
        case "palette":
            // The ordinal sort by catalog item name keeps the output order the same however the
            // parts were composed.
            foreach (var entry in host.Palette().OrderBy(e => e.CatalogItemName, StringComparer.Ordinal))
            {
                // The invariant culture makes the weight always print with '.' as the decimal
                // separator.
                Console.WriteLine($"{entry.Category}  {entry.CatalogItemName}  {entry.DisplayName}  {entry.ShortName}  {entry.Weight.ToString(CultureInfo.InvariantCulture)}");
            }
            Console.WriteLine("Feature toggles:");
            foreach (var toggle in host.FeatureToggles())
            {
                Console.WriteLine($"{toggle.Category}  {toggle.Description}  {toggle.Name}");
            }
            break;
        case "build":
            PrintTree(host.Instantiate(rest[0]), 0);
            break;
        case "migrate":
            var root = XElement.Load(rest[0]);
            // Migrate takes root by ref, so the element printed next is whatever the migration
            // left in root. The returned pairs map each namespace that was added to its version.
            var added = host.Migrate(ref root, UsrpNamespace, rest[1].Parse());
            Console.WriteLine(root);
            foreach (var ns in added)
            {
                Console.WriteLine($"Added namespace {ns.Key} {ns.Value.ToVersionString()}");
            }
            break;
        case "discover":
            // The integer from SYSTEM-MODEL seeds the in-memory back end, and each NAME=PRODUCT-ID
            // adds one device. For example, "dev=12" calls AddDevice("dev", 12). Both numbers are
            // parsed with the invariant culture.
            var backEnd = new InMemorySystemApiBackEnd(int.Parse(rest[0], CultureInfo.InvariantCulture));
            foreach (var device in rest.Skip(1).Select(d => d.Split('=')))
            {
                backEnd.AddDevice(device[0], int.Parse(device[1], CultureInfo.InvariantCulture));
            }
            var discoveredSystem = host.CreateSystem();
            // Discovery fills discoveredSystem with content and returns one record for each
            // resource it matched. The records are printed first, then the system's subprocesses
            // are walked separately.
            var discovered = host.Discover(discoveredSystem, backEnd);
            if (discovered.Count == 0)
            {
                Console.WriteLine("No content");
            }
            foreach (var found in discovered)
            {
                Console.WriteLine($"{found.Resource.Name}: {found.How} -> {found.Content.Name} ({found.Content.Kind})");
                // The cast assumes that discovered content is a process. PrintValues then casts it
                // further, to Process.
                PrintValues((IProcess)found.Content, 1);
            }
            foreach (var content in discoveredSystem.Subprocesses)
            {
                foreach (var item in host.ShowConfigurationPane(content, content))
                {
                    // Only text parameters show a value here. Any other parameter prints an empty
                    // string after the label.
                    Console.WriteLine($"{item.Command.LabelTitle}: {(item.Parameter as TextCommandParameter)?.Text}");
                }
            }
            break;
        case "filter":
            // The filters are asked about a system made only from the device class and OS
            // architecture given on the command line.
            var system = new RemoteSystem(rest[0], rest[1]);
            foreach (var filter in host.GetExportedValues<IRemoteSystemFilter>())
            {
                Console.WriteLine($"{filter.GetType().Name}: {(filter.SupportsSystem(system) ? "supported" : "not supported")}");
            }
            break;
        case "compile":
            var compiled = BuildWithClip(rest[0], Option("--clip"));
            // The compiler works on the first FPGA target of the built device. "--dram" counts as
            // set if it appears anywhere in the arguments.
            var results = host.Compiler.Compile(FpgaTarget(compiled), rest.Contains("--dram"));
            foreach (var file in results.ClientFiles)
            {
                Console.WriteLine($"Client file {file.Key}:\n{file.Value}");
            }
            results.ClientFilePaths.ForEach(path => Console.WriteLine($"Client file dependency: {path}"));
            results.Constraints.ForEach(constraint => Console.WriteLine($"Client constraint:\n{constraint}"));
            break;
        case "check":
            // The device is always a USRP-2940R, and only its name comes from the command line.
            // The printed warnings therefore show how that one name is judged.
            var checkedDevice = (Process)host.Instantiate("USRP-2940R");
            checkedDevice.Name = rest[0];
            var warnings = host.AnalyzeSemantics(checkedDevice.FindSystemModelFacade().Root);
            warnings.ForEach(w => Console.WriteLine($"Warning on {w.Process.Name}: {w.Text}"));
            Console.WriteLine($"{warnings.Count} warning(s)");
            break;
        case "configure":
            var configured = host.Instantiate(rest[0]);
            var target = FpgaTarget(configured);
            // The pane is printed before and after configuring, so the two listings show how the
            // chosen clip changes the choices and groups.
            PrintPane(target);
            if (rest.Count > 1)
            {
                Configure(configured, rest[1]);
                PrintClips(configured);
                foreach (var definition in host.Compiler.GetClipDefinitions(target))
                {
                    Console.WriteLine($"Clip definition {definition.Clip.Name}: {definition.IpXactPath}");
                }
                PrintPane(target);
            }
            break;
        case "swap":
            var original = BuildWithClip(rest[0], rest[2]);
            // The original is first configured with CLIP. NEW-DEVICE is looked up as a name in the
            // USRP namespace.
            var swapped = host.SwapModel(original, XName.Get(rest[1], UsrpNamespace));
            Console.WriteLine($"Swapped {original.Name} for {swapped.Name}");
            PrintClips(swapped);
            break;
        case "daughterboard":
            var x410 = host.Instantiate("USRP-X410");
            var facade = x410.FindSystemModelFacade();
            // Single throws InvalidOperationException when no slot, or more than one, has this
            // name. The catch below reports that as exit code 1. For example, the argument "0"
            // looks for "Daughterboard Slot 0".
            var slot = x410.Subprocesses.Single(p => p.Name == "Daughterboard Slot " + rest[0]);
            IProcess daughterboard;
            // Placing and removing are separate committed transactions. The removal works on the
            // daughterboard reference kept from the first one, and PrintClips shows the slots
            // after each step.
            using (var transaction = facade.TransactionManager.BeginTransaction("Place daughterboard"))
            {
                daughterboard = facade.Instantiate(XName.Get("RF_Daughterboard", UsrpNamespace), slot);
                transaction.Commit();
            }
            Console.WriteLine($"Placed {daughterboard.AliasName} in {slot.Name}");
            PrintClips(x410);
            using (var transaction = facade.TransactionManager.BeginTransaction("Remove daughterboard"))
            {
                facade.RemoveContent(daughterboard);
                transaction.Commit();
            }
            Console.WriteLine($"Removed {daughterboard.AliasName} from {slot.Name}");
            PrintClips(x410);
            break;
        case "describe":
            foreach (var process in BuildWithClip(rest[0], Option("--clip")).SelfAndDescendantProcesses)
            {
                Describe(process);
            }
            break;
        default:
            Console.Error.WriteLine("Unknown command: " + command);
            return 2;
    }
}
catch (Exception e) when (e is InvalidStateException || e is KeyNotFoundException || e is InvalidOperationException)
{
    Console.Error.WriteLine("Error: " + e.Message);
    return 1;
}
return 0;

// Finds the device itself or its first descendant of FPGA target kind. When there is none, First
// throws InvalidOperationException, which the top-level catch reports.
IProcess FpgaTarget(IProcess device) => device.SelfAndDescendantProcesses.OfKind<FpgaTargetKind>().First();

// A null clip leaves the device as the catalog built it. The word "none" is passed on, and
// Configure turns it into clearing the clip.
IProcess BuildWithClip(string device, string clip)
{
    var built = host.Instantiate(device);
    if (clip != null)
    {
        Configure(built, clip);
    }
    return built;
}

// Chooses the CLIP (or none) in the clip choice of the FPGA target's configuration pane.
void Configure(IProcess device, string clip)
{
    var target = FpgaTarget(device);
    // The clip choice is taken to be the first pane item that has a choice parameter. If no item
    // has one, First throws InvalidOperationException.
    var choice = host.ShowConfigurationPane(target, target).First(c => c.Parameter is ChoiceCommandParameter);
    // "none" becomes a null value, which is the same value the pane lists as "(none)".
    host.Choose(choice, clip == "none" ? null : XName.Get(clip, UsrpNamespace), target);
}

void PrintPane(IProcess target)
{
    Console.WriteLine($"Configuration pane of {target.Name}:");
    foreach (var item in host.ShowConfigurationPane(target, target))
    {
        Console.WriteLine($"  [{item.Group.LabelTitle}] {item.Command.LabelTitle}");
        // A choice parameter may have no list of choices. Its command is then printed without any
        // choice lines.
        if (item.Parameter is ChoiceCommandParameter choice && choice.Choices != null)
        {
            foreach (var option in choice.Choices)
            {
                // A null value prints as "(none)". Any other value is cast to XName and shown by
                // its local name. The static Equals treats two nulls as equal, so when nothing is
                // chosen the "(none)" option is the one marked as chosen.
                Console.WriteLine($"    choice {(option.Value == null ? "(none)" : ((XName)option.Value).LocalName)}: {option.DisplayName}{(Equals(option.Value, choice.Chosen) ? " (chosen)" : string.Empty)}");
            }
        }
    }
}

void PrintClips(IProcess device)
{
    // Only slots and clip sockets are listed, with the names of the processes each one holds.
    foreach (var process in device.SelfAndDescendantProcesses.Where(p => p.Kind is SlotKind || p.Kind is ClipSocketKind))
    {
        var held = process.Subprocesses.Select(p => p.Name).ToList();
        // A socket with no ClipReference value prints "(catalog value)". The reference is shown
        // only for clip sockets, not for slots.
        var reference = process.TryGetValue(FpgaResourceSymbols.ClipReference, out var clip) ? clip.Name : "(catalog value)";
        Console.WriteLine($"{process.Name} ({process.Kind}): holds [{string.Join(", ", held)}]" + (process.Kind is ClipSocketKind ? $", ClipReference {reference}" : string.Empty));
        // Clock mappings are printed only for socketed clips held directly in the slot or socket.
        foreach (var clipProcess in process.Subprocesses.Where(p => p.Kind is SocketedClipKind))
        {
            Console.WriteLine($"  clock mappings: {Format(clipProcess.GetValue(FpgaResourceSymbols.ClipVhdlMappings))}");
        }
    }
}

void PrintTree(IProcess process, int depth)
{
    // Each level is indented by two spaces. The alias is added only when it differs from the name.
    Console.WriteLine($"{new string(' ', depth * 2)}{process.Name} ({process.Kind}){(process.AliasName != process.Name ? ", alias " + process.AliasName : string.Empty)}");
    // The values are indented one level deeper than their process, at the same depth as its
    // children.
    PrintValues(process, depth + 1);
    foreach (var child in process.Subprocesses)
    {
        PrintTree(child, depth + 1);
    }
}

void PrintValues(IProcess process, int depth)
{
    // The cast to the concrete Process class is what gives access to the stored Values.
    foreach (var value in ((Process)process).Values)
    {
        Console.WriteLine($"{new string(' ', depth * 2)}- {value.Key}: {Format(value.Value)}");
    }
}

// Mapping dictionaries are sorted by key, and a missing process prints as "(unmapped)". For
// example, {"b" -> null, "a" -> P} becomes "a -> P, b -> (unmapped)". The dictionary case comes
// before the content case, so it is matched first.
string Format(object value) => value switch
{
    null => "(none)",
    ImmutableDictionary<string, IProcess> mappings => string.Join(", ", mappings.OrderBy(m => m.Key).Select(m => $"{m.Key} -> {m.Value?.Name ?? "(unmapped)"}")),
    ISystemModelContent content => content.Name,
    _ => value.ToString(),
};

// Each service is looked up for this process, and the pattern `is { }` skips any that return null.
// The output therefore lists only the services that exist for this process.
void Describe(IProcess process)
{
    Console.WriteLine($"{process.Name} ({process.Kind})");
    var services = host.Services;
    if (services.GetService<ContextHelpProcessService>(process) is { } help)
    {
        Console.WriteLine($"  context help: {help.GetHelpId("SystemDesigner", process)}, {help.GetTopic(process)}");
    }
    if (services.GetService<IHardwareDriverService>(process) is { } drivers)
    {
        Console.WriteLine($"  driver packages: {string.Join("; ", drivers.RequiredPackages.Select(p => $"{p.DisplayName} ({p.Name}) {p.MinimumRequiredVersion}"))}");
    }
    if (services.GetService<IConnectivityService>(process) is { } connectivity)
    {
        Console.WriteLine($"  connected neighbors: {string.Join(", ", connectivity.GetConnectedNeighbors(process).Select(p => p.Name))}");
    }
    if (services.GetService<IProcessFactoryService>(process) is { } factory)
    {
        Console.WriteLine($"  adoptable kinds: {string.Join(", ", factory.GetAdoptableKinds(process).Select(k => k.LocalName))}");
    }
    if (services.GetService<IFpgaContentNameControlService>(process) is { } nameControl)
    {
        // The resource name is asked for with every argument null. The dependency target is then
        // printed for that name and for the name with "?" appended, so the two results can be
        // compared.
        var resourceName = nameControl.GetResourceName(null, null, null, null);
        Console.WriteLine($"  resource name {resourceName}: dependency target {nameControl.GetResourceDependencyTarget(resourceName)}, for another name {nameControl.GetResourceDependencyTarget(resourceName + "?")}");
    }
    if (services.GetService<ISystemHardwareContentService>(process) is { } content)
    {
        Console.WriteLine($"  hardware content: {content.GetType().Name} (alias shown {content.ShowAlias}, alias font {content.AliasFontSize}, sub-label font {content.SubLabelFontSize}, icon {content.IconSize}, item height {content.ItemHeight}, bottom spacing {content.BottomSpacing}, model name shown {content.ShowModelName}, icon margin {content.IconMargin.Left},{content.IconMargin.Top},{content.IconMargin.Right},{content.IconMargin.Bottom})");
    }
    if (services.GetService<ISystemHardwareGroupService>(process) is { } group)
    {
        Console.WriteLine($"  hardware group: {group.Group}");
    }
    if (services.GetService<ISystemDocumentIconService>(process) is { } icon)
    {
        Console.WriteLine($"  icon: {icon.GetIconUri(process)}");
    }
    if (services.GetService<ISystemDocumentSctContentService>(process) is { } sct)
    {
        // Only the rows that are TargetSctRowContent are printed. The other row kinds are filtered
        // out.
        foreach (var row in sct.CreateRowContents(process, new SystemDocumentSctDataSource()).OfType<TargetSctRowContent>())
        {
            Console.WriteLine($"  SCT row: {row.Path} ({row.Path.DisplayName})");
        }
    }
    // Every command content service for the process is collected by its type name. The line is
    // printed only when there is at least one.
    var commandServices = services.Query<CommandContentService>(process).Select(s => s.GetType().Name).ToList();
    if (commandServices.Count > 0)
    {
        Console.WriteLine($"  command content: {string.Join(", ", commandServices)}");
    }
}
