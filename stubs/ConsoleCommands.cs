// Stand-in for the WPF window layer (its extension point): console commands that other stand-ins add
// (e.g. `device`, from the serial stand-in), and the shown/hidden signal a WPF view gives its view
// model through a `VisibilityChangedCmd` when its page (or the part of it shown) is shown or left.
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ZenriVel.UI;

namespace ZenriVel.Tray.Stubs;

/// <summary>Commands that stand-ins add to the console window layer.</summary>
public static class ConsoleCommands
{
    private static readonly Dictionary<string, (string Help, Action<string, TextWriter> Run)> _commands =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>Adds (or replaces) a command; <paramref name="run"/> gets the rest of the line and the output.</summary>
    public static void Register(string name, string help, Action<string, TextWriter> run)
    {
        lock (_commands)
            _commands[name] = (help, run);
    }

    /// <summary>Help lines of the added commands.</summary>
    public static string Help
    {
        get
        {
            lock (_commands)
                return string.Concat(_commands.Values.Select(c => Environment.NewLine + c.Help));
        }
    }

    /// <summary>Runs an added command; false when there is none of that name.</summary>
    public static bool TryRun(string name, string rest, TextWriter output)
    {
        (string Help, Action<string, TextWriter> Run) command;
        lock (_commands)
            if (!_commands.TryGetValue(name, out command))
                return false;
        command.Run(rest, output);
        return true;
    }

    /// <summary>The part of each page that is shown: of a page's parts, the view shows one at a time.</summary>
    private static readonly ConditionalWeakTable<object, object> _shownParts = new();

    /// <summary>
    /// Tells the views of a page that it is left or shown. The page's view models that have a
    /// <c>VisibilityChangedCmd</c> (up to three levels down) are its parts, of which one is shown: its command
    /// runs with false for the page left and true for the page shown; at first that is the first part.
    /// </summary>
    public static void PageChanged(object? left, object? shown)
    {
        if (left is not null && ShownPart(left) is { } leftPart)
            SignalVisibility(leftPart, false);
        if (shown is not null && ShownPart(shown) is { } shownPart)
            SignalVisibility(shownPart, true);
    }

    /// <summary>After a <c>cd</c> on the page shown: entering another part hides the part shown and shows that one.</summary>
    public static void Entered(object page, object viewModel)
    {
        if (!Parts(page, 0).Contains(viewModel) || ShownPart(page) is not { } current || ReferenceEquals(current, viewModel))
            return;
        SignalVisibility(current, false);
        _shownParts.AddOrUpdate(page, viewModel);
        SignalVisibility(viewModel, true);
    }

    private static object? ShownPart(object page)
    {
        if (_shownParts.TryGetValue(page, out var part))
            return part;
        part = Parts(page, 0).FirstOrDefault();
        if (part is not null)
            _shownParts.AddOrUpdate(page, part);
        return part;
    }

    private static IEnumerable<object> Parts(object viewModel, int depth)
    {
        foreach (var property in viewModel.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (property.GetIndexParameters().Length > 0)
                continue;
            if (property.Name == "VisibilityChangedCmd" && property.GetValue(viewModel) is ICommand)
                yield return viewModel;
            else if (depth < 3 && typeof(ViewModelBase).IsAssignableFrom(property.PropertyType) && property.GetValue(viewModel) is { } child)
                foreach (var part in Parts(child, depth + 1))
                    yield return part;
        }
    }

    private static void SignalVisibility(object part, bool visible)
    {
        if (part.GetType().GetProperty("VisibilityChangedCmd")?.GetValue(part) is ICommand command && command.CanExecute(visible))
            command.Execute(visible);
    }
}
