/*
 * Exposes the stored tray settings to the UI. Each setter goes through Store, which compares the
 * new value with the stored one, writes it, saves at once and raises PropertyChanged. The port,
 * address and enable setters then restart the comm listener or OSC receiver, or recheck the Web
 * API port. Bind turns socket failures into the message properties rather than exceptions. The
 * constructor binds both receivers at startup, and activation and data-folder events are passed on
 * as PropertyChanged for the derived properties. Dispose unsubscribes and releases both sockets.
 */
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Activation;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray.Settings;

/// <summary>
/// Keeps the program's settings in <see cref="TraySettings"/>, stores each change at once, and runs
/// the comm listener and the OSC receiver on their ports.
/// </summary>
public sealed class SettingsController : ISettingsController, IDisposable
{
    private readonly BootstrapController _bootstrap;
    private CommListener? _commListener;
    private OscReceiver? _oscReceiver;
    private string? _commListenerPortMessage;
    private string? _oscErrorMessage;
    private string? _webApiErrorMessage;
    private bool _disposed;

    public SettingsController(BootstrapController bootstrap)
    {
        _bootstrap = bootstrap;
        RestartCommListener();
        RestartOscReceiver();
        CheckWebApiPort();
        _bootstrap.RALLEREXActivation.ActivationUpdate += Activation_ActivationUpdate;
        RALLEREXPath.DataFolderChanged += RALLEREXPath_DataFolderChanged;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Read through the bootstrap on every access rather than cached.
    /// </summary>
    private TraySettings Settings => _bootstrap.TraySettings.Settings;

    public int CommListenerPort
    {
        get => Settings.CommListenerPort;
        set
        {
            // Only a real change rebinds, so setting the same port leaves a running listener
            // untouched.
            if (Store(value, s => s.CommListenerPort, (s, v) => s.CommListenerPort = v))
                RestartCommListener();
        }
    }

    public int CommListenerPortDefault => TraySettings.DefaultCommListenerPort;

    public string? CommListenerPortMessage
    {
        get => _commListenerPortMessage;
        // SetField compares the text, so a repeated failure with the same message raises nothing.
        private set => SetField(ref _commListenerPortMessage, value);
    }

    public bool OldMCP
    {
        get => Settings.OldMCP;
        set => Store(value, s => s.OldMCP, (s, v) => s.OldMCP = v);
    }

    public bool OscEnabled
    {
        get => Settings.OscEnabled;
        set
        {
            if (Store(value, s => s.OscEnabled, (s, v) => s.OscEnabled = v))
                RestartOscReceiver();
        }
    }

    public int OscPort
    {
        get => Settings.OscPort;
        set
        {
            if (Store(value, s => s.OscPort, (s, v) => s.OscPort = v))
                RestartOscReceiver();
        }
    }

    public string? OscIpAddress
    {
        get => Settings.OscIpAddress;
        set
        {
            if (Store(value, s => s.OscIpAddress, (s, v) => s.OscIpAddress = v))
                RestartOscReceiver();
        }
    }

    public string? OscErrorMessage
    {
        get => _oscErrorMessage;
        private set => SetField(ref _oscErrorMessage, value);
    }

    public bool WebApiEnabled
    {
        get => Settings.WebApiEnabled;
        set
        {
            if (Store(value, s => s.WebApiEnabled, (s, v) => s.WebApiEnabled = v))
                CheckWebApiPort();
        }
    }

    public int WebApiPort
    {
        get => Settings.WebApiPort;
        set
        {
            if (Store(value, s => s.WebApiPort, (s, v) => s.WebApiPort = v))
                CheckWebApiPort();
        }
    }

    public string? WebApiErrorMessage
    {
        get => _webApiErrorMessage;
        private set => SetField(ref _webApiErrorMessage, value);
    }

    /// <summary>The theme's name; the theme itself is switched by the theme service.</summary>
    public string ThemeName
    {
        get => Settings.ThemeName;
        // Null is stored as an empty string, so setting null while the name is empty raises
        // nothing.
        set => Store(value ?? string.Empty, s => s.ThemeName, (s, v) => s.ThemeName = v);
    }

    public VideoPlaybackOptions VideoPlaybackOption
    {
        get => Settings.VideoPlaybackOption;
        set => Store(value, s => s.VideoPlaybackOption, (s, v) => s.VideoPlaybackOption = v);
    }

    /// <summary>
    /// Has no setter; a licence change is announced through Activation_ActivationUpdate.
    /// </summary>
    public bool SupportsVideo => _bootstrap.RALLEREXActivation.Features.SupportsVideo;

    public string SequenceFolder => RALLEREXPath.GetDirectory(PathIds.Sequences);

    public string MediaFolder => RALLEREXPath.GetDirectory(PathIds.Media);

    public string CommonDataFolder => RALLEREXPath.GetDirectory(PathIds.CommonData);

    public bool ExtendedLogging
    {
        get => Settings.ExtendedLogging;
        set => Store(value, s => s.ExtendedLogging, (s, v) => s.ExtendedLogging = v);
    }

    public bool ShowRecentSequenceDetail
    {
        get => Settings.ShowRecentSequenceDetail;
        set => Store(value, s => s.ShowRecentSequenceDetail, (s, v) => s.ShowRecentSequenceDetail = v);
    }

    public int DisplayNumber
    {
        get => Settings.DisplayNumber;
        set => Store(value, s => s.DisplayNumber, (s, v) => s.DisplayNumber = v);
    }

    public ILORActivation RALLEREXActivation => _bootstrap.RALLEREXActivation;

    /// <summary>Writes the settings to their file.</summary>
    public void Save() => _bootstrap.TraySettings.Save();

    public void Dispose()
    {
        // A second Dispose does nothing.
        if (_disposed)
            return;
        _disposed = true;
        _bootstrap.RALLEREXActivation.ActivationUpdate -= Activation_ActivationUpdate;
        RALLEREXPath.DataFolderChanged -= RALLEREXPath_DataFolderChanged;
        _commListener?.Dispose();
        _commListener = null;
        _oscReceiver?.Dispose();
        _oscReceiver = null;
    }

    /// <summary>(Re)binds the comm listener on its port; a bad or taken port gives the message.</summary>
    private void RestartCommListener()
    {
        // The old listener is disposed before the new one binds, so rebinding to the same port
        // does not fail because the old socket still holds it.
        _commListener?.Dispose();
        _commListener = null;
        var port = CommListenerPort;
        // _commListener is assigned only when the constructor returns, so after a failed bind it
        // stays null and only the message is set.
        CommListenerPortMessage = Bind(port, () => _commListener = new CommListener(port, _bootstrap.CommunicationLog));
    }

    /// <summary>Stops the OSC receiver, and starts it again on its address and port when it is on.</summary>
    private void RestartOscReceiver()
    {
        _oscReceiver?.Dispose();
        _oscReceiver = null;
        // Turning OSC off also clears any earlier error.
        if (!OscEnabled)
        {
            OscErrorMessage = null;
            return;
        }
        // No address chosen means listening on every local address.
        var address = IPAddress.Any;
        // A failed TryParse leaves address null, so the method must return before Bind; for
        // example, "abc" gives the message and the receiver stays off.
        if (!string.IsNullOrEmpty(OscIpAddress) && !IPAddress.TryParse(OscIpAddress, out address))
        {
            OscErrorMessage = $"\"{OscIpAddress}\" is not an IP address.";
            return;
        }
        var port = OscPort;
        // The address is passed along so an unavailable-address failure can name it in its
        // message.
        OscErrorMessage = Bind(port, () => _oscReceiver = new OscReceiver(address!, port, _bootstrap.CommunicationLog), address);
    }

    // This version has no Web API server; only the port's range is checked.
    private void CheckWebApiPort() =>
        WebApiErrorMessage = WebApiEnabled && !NetworkUtils.IsValidPort(WebApiPort) ? OutOfRange(WebApiPort) : null;

    /// <summary>Runs <paramref name="start"/> for a port in range; the error message, or null when it is bound.</summary>
    private string? Bind(int port, Action start, IPAddress? address = null)
    {
        // A port that IsValidPort rejects gets the out-of-range message without any socket being
        // opened.
        if (!NetworkUtils.IsValidPort(port))
            return OutOfRange(port);
        try
        {
            start();
            return null;
        }
        catch (SocketException e) when (e.SocketErrorCode is SocketError.AddressAlreadyInUse or SocketError.AccessDenied)
        {
            // Both error codes are reported with the same in-use text.
            return $"Port {port} is in use by another program.";
        }
        catch (SocketException e) when (e.SocketErrorCode == SocketError.AddressNotAvailable)
        {
            return $"{address} is not an address of this computer.";
        }
        catch (SocketException e)
        {
            // Any other socket error keeps the system's own text; exceptions other than
            // SocketException are not caught here and leave the setter.
            return $"Port {port} could not be opened: {e.Message}";
        }
    }

    private static string OutOfRange(int port) => $"Port {port} is out of range; use 1 to 65535.";

    /// <summary>Stores a changed value at once and raises PropertyChanged; false when it was the same.</summary>
    private bool Store<T>(T value, Func<TraySettings, T> get, Action<TraySettings, T> set, [CallerMemberName] string? name = null)
    {
        // The default comparer compares strings by value and enums and numbers by value, so only a
        // real change continues.
        if (EqualityComparer<T>.Default.Equals(get(Settings), value))
            return false;
        set(Settings, value);
        // Saved before PropertyChanged is raised and before the calling setter restarts a
        // receiver.
        Save();
        // The name is that of the calling property, so the OscPort setter raises "OscPort".
        OnPropertyChanged(name);
        return true;
    }

    private void SetField(ref string? field, string? value, [CallerMemberName] string? name = null)
    {
        if (field == value)
            return;
        field = value;
        OnPropertyChanged(name);
    }

    /// <summary>
    /// Raised on the calling thread; only the activation handler queues it onto the UI thread.
    /// </summary>
    private void OnPropertyChanged(string? name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

    // The licence may change from a background activation.
    private void Activation_ActivationUpdate(object? sender, EventArgs e) =>
        UIDispatcher.QueueAction(() => OnPropertyChanged(nameof(SupportsVideo)));

    /// <summary>
    /// The folder properties read RALLEREXPath again on every access, so these notifications only
    /// make bindings fetch the new paths.
    /// </summary>
    private void RALLEREXPath_DataFolderChanged(object? sender, EventArgs e)
    {
        OnPropertyChanged(nameof(SequenceFolder));
        OnPropertyChanged(nameof(MediaFolder));
        OnPropertyChanged(nameof(CommonDataFolder));
    }
}
