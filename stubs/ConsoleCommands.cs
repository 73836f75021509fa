// Stand-in for the WPF window layer (its extension point): console commands that other stand-ins add
// (e.g. `device`, from the serial stand-in), and the shown/hidden signal a WPF view gives its view
// model through a `VisibilityChangedCmd` when its page is shown or left.
using System.Reflection;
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

    /// <summary>
    /// Tells the views of a page that it is left or shown: runs each <c>VisibilityChangedCmd</c> found on
    /// the page's view models (up to three levels down) with false for the page left and true for the page shown.
    /// </summary>
    public static void PageChanged(object? left, object? shown)
    {
        if (left is not null)
            SignalVisibility(left, false, 0);
        if (shown is not null)
            SignalVisibility(shown, true, 0);
    }

    private static void SignalVisibility(object viewModel, bool visible, int depth)
    {
        foreach (var property in viewModel.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (property.GetIndexParameters().Length > 0)
                continue;
            if (property.Name == "VisibilityChangedCmd" && property.GetValue(viewModel) is ICommand command && command.CanExecute(visible))
                command.Execute(visible);
            else if (depth < 3 && typeof(ViewModelBase).IsAssignableFrom(property.PropertyType) && property.GetValue(viewModel) is { } child)
                SignalVisibility(child, visible, depth + 1);
        }
    }
}
