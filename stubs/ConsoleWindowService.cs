// Stand-in for the WPF window layer: the console window layer. It shows any view model by reflection
// and reads typed commands, one a line (see README):
// pages, page N|Name, show [path], cd path, set path value|=path, run path [value|=path], call path.Method [args], close,
// windows, window N, wait seconds, clipboard, quit (end of input acts as quit). Message boxes, file
// dialogs and modal dialogs are printed and answered from the next input lines.
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Stubs;

/// <summary>The console window layer: window service, command loop and UI thread.</summary>
public sealed partial class ConsoleWindowService : WindowServiceBase
{
    private readonly List<Window> _dialogs = new();
    private readonly List<Window> _windows = new();
    private List<PropertyInfo> _pages = new();
    private object? _mainViewModel;
    private Window? _main;
    private Window? _active;
    private Func<bool>? _canQuit;
    private bool _quit;

    /// <summary>Reads commands and answers from the input and prints to the output (both default to the console).</summary>
    public ConsoleWindowService(ConsoleClipboard? clipboard = null, TextReader? input = null, TextWriter? output = null)
    {
        Clipboard = clipboard ?? new ConsoleClipboard();
        _interactive = input is null && !Console.IsInputRedirected;
        _input = input ?? Console.In;
        _output = output ?? Console.Out;
    }

    public ConsoleClipboard Clipboard { get; }

    public TextWriter Output => _output;

    private bool OffUIThread => _uiThread is not null && !IsUIThread;

    /// <summary>Called off the UI thread, runs the action on it and returns true; on the UI thread returns false.</summary>
    private bool SentToUIThread(Action action)
    {
        if (OffUIThread)
            SendAction(action);
        return OffUIThread;
    }

    private Window Target => _dialogs.LastOrDefault(d => !d.Closed) ?? _active ?? throw new ConsoleCommandException("no window is open");

    /// <summary>
    /// Shows the main window on the given page and runs the typed commands on the calling thread
    /// (which becomes the UI thread) until <c>quit</c> or the end of input.
    /// </summary>
    /// <param name="canQuit">Asked before quitting; by default the registered closing checks (<see cref="WindowServiceBase.CanCloseMain"/>).</param>
    public void RunMainWindow(object mainViewModel, Func<bool>? canQuit = null, int page = 0)
    {
        EnterUIThread();
        _mainViewModel = mainViewModel;
        _canQuit = canQuit;
        _pages = ConsoleObjects.PropertiesOf(mainViewModel.GetType())
            .Where(p => typeof(ViewModelBase).IsAssignableFrom(p.PropertyType)).ToList();
        _main = new Window(mainViewModel, ConsoleObjects.TypeName(mainViewModel.GetType()), false);
        _active = _main;
        _quit = false;
        _output.WriteLine($"[main window] {ConsoleObjects.TitleOf(mainViewModel)} (type help for the commands)");
        if (_pages.Count > 0)
            GoToPage(Math.Clamp(page, 0, _pages.Count - 1));
        while (!_quit)
        {
            var line = ReadLine(Prompt());
            if (line is null)
            {
                _output.WriteLine("[end of input]");
                Quit(force: true);
            }
            else
                Execute(line);
        }
        _windows.Clear();
        _active = _main = null;
    }

    public override MessageBoxResult ShowMessageBox(MessageBoxOptions options)
    {
        if (OffUIThread)
            return OnUIThread(() => ShowMessageBox(options));
        _output.WriteLine(string.IsNullOrEmpty(options.Caption) ? $"[message] {options.Message}" : $"[message] {options.Caption}: {options.Message}");
        MessageBoxResult[] answers = options.Buttons switch
        {
            MessageBoxButton.OKCancel => [MessageBoxResult.OK, MessageBoxResult.Cancel],
            MessageBoxButton.YesNo => [MessageBoxResult.Yes, MessageBoxResult.No],
            MessageBoxButton.YesNoCancel => [MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel],
            _ => [MessageBoxResult.OK],
        };
        // With one OK button this returns OK at once and reads no answer, whereas a WPF message
        // box blocks until the user closes it.
        if (answers.Length == 1)
            return MessageBoxResult.OK;
        var fallback = answers.Contains(options.DefaultResult) ? options.DefaultResult : answers[0];
        var choices = string.Join(", ", answers.Select(a => a.ToString().ToLowerInvariant()));
        _output.WriteLine($"  answer {choices} (empty line: {fallback.ToString().ToLowerInvariant()})");
        while (true)
        {
            var line = ReadLine("answer> ")?.Trim();
            if (string.IsNullOrEmpty(line))
                return fallback;
            if (Enum.TryParse<MessageBoxResult>(line, true, out var answer) && answers.Contains(answer))
                return answer;
            _output.WriteLine($"  answer {choices}");
        }
    }

    public override bool? ShowDialog(object viewModel)
    {
        if (OffUIThread)
            return OnUIThread(() => ShowDialog(viewModel));
        var dialog = new Window(viewModel, "dialog " + ConsoleObjects.TypeName(viewModel.GetType()), true);
        _dialogs.Add(dialog);
        _output.WriteLine($"[dialog] {ConsoleObjects.TitleOf(viewModel)}");
        while (!dialog.Closed)
        {
            var line = ReadLine(Prompt());
            if (line is null)
                dialog.Closed = true;
            else
                Execute(line);
        }
        _dialogs.Remove(dialog);
        _output.WriteLine($"[dialog closed] {ConsoleObjects.TypeName(viewModel.GetType())}: {dialog.Result?.ToString().ToLowerInvariant() ?? "null"}");
        return dialog.Result;
    }

    public override void Show(object viewModel)
    {
        if (SentToUIThread(() => Show(viewModel)))
            return;
        var window = _windows.FirstOrDefault(w => ReferenceEquals(w.Root, viewModel));
        if (window is null)
            _windows.Add(window = new Window(viewModel, ConsoleObjects.TypeName(viewModel.GetType()), false));
        _active = window;
        _output.WriteLine($"[window {_windows.IndexOf(window) + 1}] {ConsoleObjects.TitleOf(viewModel)}");
    }

    public override void CloseDialog(object viewModel, bool? result)
    {
        if (SentToUIThread(() => CloseDialog(viewModel, result)))
            return;
        var dialog = _dialogs.LastOrDefault(d => ReferenceEquals(d.Root, viewModel) && !d.Closed);
        if (dialog is not null)
        {
            dialog.Result = result;
            dialog.Closed = true;
        }
        else if (_windows.FirstOrDefault(w => ReferenceEquals(w.Root, viewModel)) is { } window)
            CloseWindow(window);
    }

    public override OpenFileDialogResult ShowOpenFileDialog(OpenFileDialogOptions options)
    {
        if (OffUIThread)
            return OnUIThread(() => ShowOpenFileDialog(options));
        _output.WriteLine($"[open file] {options.Title} (filter {options.Filter}) in {options.InitialDirectory}"
                          + (options.Multiselect ? "; several joined by |" : string.Empty));
        var line = ReadLine("file> ")?.Trim();
        if (string.IsNullOrEmpty(line))
            return OpenFileDialogResult.Cancelled;
        var files = line.Split('|', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)
            .Select(f => FullPath(f, options.InitialDirectory)).Take(options.Multiselect ? int.MaxValue : 1).ToList();
        // When CheckFileExists is set, a missing name gives Cancelled with no second try, whereas
        // the WPF open file dialog shows a warning and stays open for another choice.
        var missing = options.CheckFileExists ? files.Where(f => !File.Exists(f)).ToList() : [];
        if (missing.Count == 0)
            return new OpenFileDialogResult(true, files);
        // The next line is the answer: a missing file cancels (the commands after it stay commands).
        _output.WriteLine($"  not found: {string.Join(" | ", missing)}; cancelled");
        return OpenFileDialogResult.Cancelled;
    }

    public override SaveFileDialogResult ShowSaveFileDialog(SaveFileDialogOptions options)
    {
        if (OffUIThread)
            return OnUIThread(() => ShowSaveFileDialog(options));
        _output.WriteLine($"[save file] {options.Title} (filter {options.Filter}) in {options.InitialDirectory}, name {options.FileName}");
        var line = ReadLine("file> ")?.Trim();
        // Any typed name is returned whether or not the file exists, with no overwrite question,
        // whereas the WPF save file dialog asks before overwriting by default.
        return string.IsNullOrEmpty(line)
            ? SaveFileDialogResult.Cancelled
            : new SaveFileDialogResult(true, FullPath(line, options.InitialDirectory));
    }

    private static string FullPath(string path, string folder) =>
        Path.GetFullPath(Path.IsPathRooted(path) || string.IsNullOrEmpty(folder) ? path : Path.Combine(folder, path));

    private string Prompt()
    {
        var window = Target;
        return string.Join("/", window.Path.Select(p => p.Label).Prepend(window.Label)) + "> ";
    }

    /// <summary>Carries out one typed command on the top dialog or the active window.</summary>
    private void Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith('#'))
            return;
        var (command, rest) = SplitFirst(line);
        try
        {
            switch (command.ToLowerInvariant())
            {
                case "help": _output.WriteLine(Help + ConsoleCommands.Help); break;
                case "pages": ListPages(); break;
                case "page": GoToPage(FindPage(rest)); break;
                case "show": ConsoleObjects.Print(_output, ResolvePath(rest)); break;
                case "cd": ChangeObject(rest); break;
                case "set": SetValue(rest); break;
                case "run": RunCommand(rest); break;
                case "call": CallMethod(rest); break;
                case "close": Close(); break;
                case "windows": ListWindows(); break;
                case "window": GoToWindow(rest); break;
                case "wait": PumpFor(TimeSpan.FromSeconds(double.Parse(rest, CultureInfo.InvariantCulture))); break;
                case "clipboard": _output.WriteLine(Clipboard.Text ?? "(empty)"); break;
                case "quit":
                    if (_dialogs.Count > 0)
                        throw new ConsoleCommandException("a dialog is open: close it first");
                    Quit(force: false);
                    break;
                default:
                    if (!ConsoleCommands.TryRun(command, rest, _output))
                        throw new ConsoleCommandException($"unknown command {command} (type help)");
                    break;
            }
        }
        catch (ConsoleCommandException e) { _output.WriteLine($"error: {e.Message}"); }
        catch (FormatException e) { _output.WriteLine($"error: {e.Message}"); }
        catch (Exception e) { WriteError(e); }
    }

    private const string Help = """
        pages                     list the main window's pages;  page N|Name  go to one
        show [path]               print the object at path (default: the current one)
        cd path                   make that object the current one (.. back, / the window's root)
        set path value|=path      set a property (text converted to its type; null for none)
        run path [value|=path]    execute a command with that parameter (run Save finds SaveCommand)
        call path.Method [arg..]  call a method as the view did (e.g. a list's selection); arg: value, =path or []
                                  (an empty list); a list parameter given =path of one item or of a list gets those
        close                     close the top dialog or window as its close box would
        windows; window N         list the open windows; go to one (0 is the main window)
        wait seconds              keep the program running that long
        clipboard                 print the clipboard's text
        quit                      close the main window (end of input does the same)
        A path is Prop, Prop[i] or A.B[2].C; it starts at the current object, or at the root after /.
        """;

    private void ListPages()
    {
        for (var i = 0; i < _pages.Count; i++)
            _output.WriteLine($"[{i}] {_pages[i].Name} ({ConsoleObjects.TypeName(_pages[i].PropertyType)})"
                              + (_main is not null && _main.Label == _pages[i].Name ? " *" : string.Empty));
    }

    private int FindPage(string text)
    {
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var index) && index >= 0 && index < _pages.Count)
            return index;
        index = _pages.FindIndex(p => string.Equals(p.Name, text, StringComparison.OrdinalIgnoreCase)
                                      || string.Equals(p.Name, text + "Page", StringComparison.OrdinalIgnoreCase));
        return index >= 0 ? index : throw new ConsoleCommandException($"no page {text} (type pages)");
    }

    private void GoToPage(int index)
    {
        if (_dialogs.Count > 0)
            throw new ConsoleCommandException("a dialog is open: close it first");
        if (_main is null)
            throw new ConsoleCommandException("the main window is not open");
        var left = _main.Root == _mainViewModel ? null : _main.Root;
        _main.Root = ConsoleObjects.Invoke(() => _pages[index].GetValue(_mainViewModel))
                     ?? throw new ConsoleCommandException($"page {_pages[index].Name} is null");
        var shown = _main.Root;
        ConsoleObjects.Invoke(() => ConsoleCommands.PageChanged(left, shown));
        _main.Label = _pages[index].Name;
        _main.Path.Clear();
        _active = _main;
        _output.WriteLine($"[page {index}] {_pages[index].Name}");
    }

    private object? ResolvePath(string path)
    {
        var window = Target;
        path = path.Trim();
        if (path == "..")
            return window.Path.Count > 1 ? window.Path[^2].Value : window.Root;
        return path.StartsWith('/') ? ConsoleObjects.Resolve(window.Root, path[1..]) : ConsoleObjects.Resolve(window.Current, path);
    }

    private void ChangeObject(string path)
    {
        var window = Target;
        path = path.Trim();
        if (path == "..")
        {
            if (window.Path.Count == 0)
                throw new ConsoleCommandException("already at the window's root");
            window.Path.RemoveAt(window.Path.Count - 1);
        }
        else
        {
            var value = ResolvePath(path) ?? throw new ConsoleCommandException($"{path} is null");
            if (path.StartsWith('/'))
                window.Path.Clear();
            if (path.Trim('/').Length > 0)
                window.Path.Add((path.Trim('/'), value));
        }
        if (window == _main && _main.Root != _mainViewModel)
            ConsoleObjects.Invoke(() => ConsoleCommands.Entered(window.Root, window.Current));
    }

    private void SetValue(string text)
    {
        var (path, valueText) = SplitFirst(text);
        if (valueText.Length == 0)
            throw new ConsoleCommandException("set path value (\"\" for an empty text, null for none)");
        var (ownerPath, last) = ConsoleObjects.SplitLast(path.TrimStart('/'));
        var owner = ResolvePath(path.StartsWith('/') ? "/" + ownerPath : ownerPath);
        ConsoleObjects.Assign(owner, last, type => valueText.StartsWith('=') ? CheckType(ResolvePath(valueText[1..]), type) : ConsoleObjects.Convert(valueText, type));
        _output.WriteLine($"{last} = {ConsoleObjects.Describe(ConsoleObjects.Resolve(owner, last))}");
    }

    private static object? CheckType(object? value, Type type) =>
        value is null || type.IsInstanceOfType(value)
            ? value
            : throw new ConsoleCommandException($"{ConsoleObjects.TypeName(value.GetType())} is no {ConsoleObjects.TypeName(type)}");

    private void RunCommand(string text)
    {
        var (path, argument) = SplitFirst(text);
        object? target;
        try { target = ResolvePath(path); }
        catch (ConsoleCommandException e) when (!path.EndsWith("Command", StringComparison.OrdinalIgnoreCase))
        {
            try { target = ResolvePath(path + "Command"); } // `run Save` finds SaveCommand
            catch (ConsoleCommandException) { throw e; } // the error names the path as typed
        }
        if (target is not ICommand command)
            throw new ConsoleCommandException($"{path} is no command");
        object? parameter = null;
        if (argument.StartsWith('='))
            parameter = ResolvePath(argument[1..]);
        else if (argument.Length > 0)
            parameter = ConsoleObjects.CommandParameterType(command) is { } type ? ConsoleObjects.Convert(argument, type) : argument;
        if (!ConsoleObjects.CanExecute(command, parameter))
        {
            _output.WriteLine("disabled");
            return;
        }
        if (command is IAsyncRelayCommand asyncCommand)
        {
            // The UI thread keeps running (continuations, queued work, prompts) until the command ends.
            var task = asyncCommand.ExecuteAsync(parameter);
            Pump(task);
            if (task.IsFaulted)
                WriteError(task.Exception!.GetBaseException());
            else if (task.IsCanceled)
                _output.WriteLine("cancelled");
        }
        else
            command.Execute(parameter);
    }

    /// <summary>
    /// Calls a public method of a view model, as a WPF view's code did (e.g. a list's selection changes);
    /// arguments are split at spaces.
    /// </summary>
    private void CallMethod(string text)
    {
        var (path, argumentText) = SplitFirst(text);
        var (ownerPath, name) = ConsoleObjects.SplitLast(path.TrimStart('/'));
        var owner = ResolvePath(path.StartsWith('/') ? "/" + ownerPath : ownerPath) ?? throw new ConsoleCommandException($"{ownerPath} is null");
        var arguments = argumentText.Split([' ', '\t'], StringSplitOptions.RemoveEmptyEntries);
        var method = owner.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                         .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments.Length)
                     ?? throw new ConsoleCommandException($"{ConsoleObjects.TypeName(owner.GetType())} has no method {name} of {arguments.Length} arguments");
        var values = method.GetParameters().Zip(arguments, (p, a) => Argument(a, p.ParameterType)).ToArray();
        var result = ConsoleObjects.Invoke(() => method.Invoke(owner, values));
        if (method.ReturnType != typeof(void))
            _output.WriteLine(ConsoleObjects.Describe(result));
    }

    /// <summary>An argument of <see cref="CallMethod"/>; a list parameter gets a new array of the items given.</summary>
    private object? Argument(string text, Type type)
    {
        var itemType = type.IsArray ? type.GetElementType()
            : type.IsInterface && type.GenericTypeArguments.Length == 1 && type.IsAssignableFrom(type.GenericTypeArguments[0].MakeArrayType()) ? type.GenericTypeArguments[0]
            : null;
        if (itemType is null)
            return text.StartsWith('=') ? CheckType(ResolvePath(text[1..]), type) : ConsoleObjects.Convert(text, type);
        var value = text == "[]" ? Array.Empty<object>() : text.StartsWith('=') ? ResolvePath(text[1..]) : ConsoleObjects.Convert(text, itemType);
        List<object?> items = value is IEnumerable list and not string ? list.Cast<object?>().ToList() : [value];
        var array = Array.CreateInstance(itemType, items.Count);
        for (var i = 0; i < items.Count; i++)
            array.SetValue(CheckType(items[i], itemType), i);
        return array;
    }

    private void Close()
    {
        var window = Target;
        if (window.IsDialog)
        {
            if (AskClose(window.Root))
                window.Closed = true;
        }
        else if (window != _main)
        {
            if (AskClose(window.Root))
                CloseWindow(window);
        }
        else
            Quit(force: false);
    }

    private bool AskClose(object viewModel)
    {
        var check = viewModel.GetType().GetMethod("CanCloseWindow", BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
        if (check?.ReturnType != typeof(bool) || ConsoleObjects.Invoke(() => (bool)check.Invoke(viewModel, null)!))
            return true;
        _output.WriteLine("[close refused]");
        return false;
    }

    private void CloseWindow(Window window)
    {
        _windows.Remove(window);
        if (_active == window)
            _active = _main;
        _output.WriteLine($"[window closed] {ConsoleObjects.TypeName(window.Root.GetType())}");
    }

    private void ListWindows()
    {
        if (_main is not null)
            _output.WriteLine($"[0] main window: {_main.Label}" + (_active == _main ? " *" : string.Empty));
        for (var i = 0; i < _windows.Count; i++)
            _output.WriteLine($"[{i + 1}] {ConsoleObjects.TitleOf(_windows[i].Root)}" + (_active == _windows[i] ? " *" : string.Empty));
    }

    private void GoToWindow(string text)
    {
        if (_dialogs.Count > 0)
            throw new ConsoleCommandException("a dialog is open: close it first");
        if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var index) || index < 0 || index > _windows.Count)
            throw new ConsoleCommandException($"no window {text} (type windows)");
        _active = index == 0 ? _main : _windows[index - 1];
        _output.WriteLine($"[window {index}] {ConsoleObjects.TitleOf(_active!.Root)}");
    }

    /// <summary>Closes the main window when the closing checks agree; at the end of input it closes anyway.</summary>
    private void Quit(bool force)
    {
        var agreed = (_canQuit ?? CanCloseMain)();
        if (!agreed && !force)
        {
            _output.WriteLine("[quit cancelled]");
            return;
        }
        _output.WriteLine(agreed ? "[quit]" : "[quit] a closing check refused, but the input has ended");
        _quit = true;
    }

    private void WriteError(Exception e) => _output.WriteLine($"[error] {e.GetType().Name}: {e.Message}");

    private static (string First, string Remainder) SplitFirst(string text)
    {
        text = text.Trim();
        var space = text.IndexOfAny([' ', '\t']);
        return space < 0 ? (text, string.Empty) : (text[..space], text[(space + 1)..].Trim());
    }

    /// <summary>A window or dialog: its view model, and the objects entered with <c>cd</c>.</summary>
    private sealed class Window(object root, string label, bool isDialog)
    {
        public object Root { get; set; } = root;
        public string Label { get; set; } = label;
        public bool IsDialog { get; } = isDialog;
        public List<(string Label, object Value)> Path { get; } = new();
        public object Current => Path.Count > 0 ? Path[^1].Value : Root;
        public bool Closed { get; set; }
        public bool? Result { get; set; }
    }
}
