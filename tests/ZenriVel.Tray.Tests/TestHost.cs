using System.Net;
using System.Net.Sockets;
using ZenriVel.DotNetShared;
using ZenriVel.Tray.Stubs;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Tests;

/// <summary>
/// Shared test set-up: a fresh data folder, the settings, a bootstrap and the main view model over a
/// scripted window service. Use with [Collection(DataFolderCollection.Name)]; dispose at the end.
/// </summary>
public sealed class TestHost : IAsyncDisposable
{
    private readonly TextWriter? _oldLaunchOutput = Launcher.Output;

    private TestHost(string dataFolder)
    {
        DataFolder = dataFolder;
        Launcher.Output = Launched;
    }

    public string DataFolder { get; }
    public JsonSettingsManager<TraySettings> Settings { get; private set; } = null!;
    public ScriptedWindowService Windows { get; } = new();
    public AppService App { get; private set; } = null!;
    public ConsoleClipboard Clipboard { get; } = new();
    public ClockMediaPlayer MediaPlayer { get; } = new();
    public BootstrapController Bootstrap { get; private set; } = null!;
    public List<BootstrapProgress> Progress { get; } = new();
    /// <summary>What the launch stand-in printed (`[launch] ...` lines).</summary>
    public StringWriter Launched { get; } = new();

    private MainViewModel? _main;
    /// <summary>The main view model, built on first use.</summary>
    public MainViewModel Main => _main ??= new MainViewModel(Bootstrap, Windows, App, Clipboard);

    /// <summary>Bootstraps in a fresh temp data folder; <paramref name="seed"/> may write files there first.</summary>
    public static async Task<TestHost> CreateAsync(Action<string>? seed = null, Action<TraySettings>? settings = null)
    {
        var folder = Directory.CreateTempSubdirectory("zenrivel-test-").FullName;
        RALLEREXPath.DataFolder = folder;
        var host = new TestHost(folder);
        seed?.Invoke(folder);
        host.Settings = new JsonSettingsManager<TraySettings>(Program.SettingsFilePath);
        host.Settings.Load();
        // The comm listener binds at the start: on a port the OS gives, not the default another copy may hold.
        if (host.Settings.Settings.CommListenerPort == TraySettings.DefaultCommListenerPort)
            host.Settings.Settings.CommListenerPort = FreePort();
        settings?.Invoke(host.Settings.Settings);
        host.App = new AppService(host.Windows);
        host.Bootstrap = await BootstrapController.CreateAsync(CancellationToken.None, host.Settings, host.MediaPlayer,
            host.App.VersionString, new SyncProgress(host.Progress.Add));
        host.Bootstrap.AppService = host.App;
        host.App.Bootstrap = host.Bootstrap;
        return host;
    }

    /// <summary>A loopback port that the OS gives as free now (TCP, or UDP when asked).</summary>
    public static int FreePort(bool udp = false)
    {
        using var socket = udp ? new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp)
            : new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
        return ((IPEndPoint)socket.LocalEndPoint!).Port;
    }

    public async ValueTask DisposeAsync()
    {
        if (Bootstrap != null)
            await Bootstrap.DisposeAsync();
        Launcher.Output = _oldLaunchOutput;
        RALLEREXPath.DataFolder = null!;
        try { Directory.Delete(DataFolder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
    }

    private sealed class SyncProgress(Action<BootstrapProgress> report) : IProgress<BootstrapProgress>
    {
        public void Report(BootstrapProgress value) => report(value);
    }
}

/// <summary>
/// A window service that answers from a queue and records what was shown. Answers: a
/// <see cref="MessageBoxResult"/> for a message box; a string (paths joined by '|', null cancels) for a
/// file dialog; a <c>Func&lt;object, bool?&gt;</c> (gets the view model) or a bool? for ShowDialog.
/// With the queue empty: message boxes give their default (OK/No/Cancel), dialogs are cancelled.
/// </summary>
public sealed class ScriptedWindowService : WindowServiceBase
{
    public Queue<object?> Answers { get; } = new();
    /// <summary>One line per thing shown, e.g. "[message] Caption: Message", "[open file] Title", "[dialog] Type".</summary>
    public List<string> Shown { get; } = new();
    public List<MessageBoxOptions> Messages { get; } = new();
    public List<object> Dialogs { get; } = new();
    public List<(object ViewModel, bool? Result)> Closed { get; } = new();

    /// <summary>Queues answers, in the order they will be asked.</summary>
    public void Answer(params object?[] answers)
    {
        foreach (var a in answers)
            Answers.Enqueue(a);
    }

    public override MessageBoxResult ShowMessageBox(MessageBoxOptions options)
    {
        Messages.Add(options);
        Shown.Add($"[message] {options.Caption}: {options.Message}");
        if (Answers.Count == 0 || Answers.Peek() is not MessageBoxResult)
            return options.DefaultResult != MessageBoxResult.None ? options.DefaultResult
                : options.Buttons switch { MessageBoxButton.OK => MessageBoxResult.OK, MessageBoxButton.YesNo => MessageBoxResult.No, _ => MessageBoxResult.Cancel };
        return (MessageBoxResult)Answers.Dequeue()!;
    }

    public override bool? ShowDialog(object viewModel)
    {
        Dialogs.Add(viewModel);
        Shown.Add($"[dialog] {viewModel.GetType().Name}");
        if (Answers.Count == 0)
            return null;
        return Answers.Dequeue() switch
        {
            Func<object, bool?> f => f(viewModel),
            bool b => b,
            null => null,
            var other => throw new InvalidOperationException($"ShowDialog({viewModel.GetType().Name}) got answer {other}"),
        };
    }

    public override void Show(object viewModel)
    {
        Dialogs.Add(viewModel);
        Shown.Add($"[window] {viewModel.GetType().Name}");
    }

    public override void CloseDialog(object viewModel, bool? result) => Closed.Add((viewModel, result));

    public override OpenFileDialogResult ShowOpenFileDialog(OpenFileDialogOptions options)
    {
        Shown.Add($"[open file] {options.Title}");
        var path = NextPath("open file");
        return string.IsNullOrEmpty(path) ? OpenFileDialogResult.Cancelled : new OpenFileDialogResult(true, path.Split('|'));
    }

    public override SaveFileDialogResult ShowSaveFileDialog(SaveFileDialogOptions options)
    {
        Shown.Add($"[save file] {options.Title}");
        var path = NextPath("save file");
        return string.IsNullOrEmpty(path) ? SaveFileDialogResult.Cancelled : new SaveFileDialogResult(true, path);
    }

    private string? NextPath(string what)
    {
        if (Answers.Count == 0)
            return null;
        return Answers.Dequeue() switch
        {
            string s => s,
            null => null,
            var other => throw new InvalidOperationException($"{what} got answer {other}"),
        };
    }
}

/// <summary>
/// A UI dispatcher that runs every action at once on the caller's thread, for tests of code that
/// posts through <c>UIDispatcher.Dispatcher?.</c> (set it, and set null again at the end).
/// </summary>
public sealed class InlineDispatcher : ZenriVel.UI.Threading.IUIDispatcher
{
    public void SendAction(Action action) => action();
    public void QueueAction(Action action, ZenriVel.UI.Threading.UIDispatcherPriority priority) => action();
}
