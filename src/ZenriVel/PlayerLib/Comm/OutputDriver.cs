using ZenriVel.Tray.Networks;

namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// Sends the levels of one network. Keeps the last level set for each (unit, channel) so that
/// everything can be sent again (after a dimming change, a reopen) or turned off.
/// Not thread-safe: <see cref="Outputs"/> serialises the calls.
/// </summary>
public abstract class OutputDriver : IDisposable
{
    private readonly Dictionary<(int Unit, int Channel), byte> _levels = new();

    protected OutputDriver(NetworkBase network, int networkNumber)
    {
        Network = network;
        NetworkNumber = networkNumber;
    }

    /// <summary>The network driven (a copy taken when the driver was made).</summary>
    public NetworkBase Network { get; }

    /// <summary>The number the test console and the sequences address the network by.</summary>
    public int NetworkNumber { get; }

    /// <summary>True while the port or socket is open.</summary>
    public bool IsOpen { get; private set; }

    /// <summary>The COM port used, or null for a network that uses none.</summary>
    public virtual int? PortNumber => null;

    /// <summary>Opens the port or socket; throws with the reason when it cannot.</summary>
    public void Open()
    {
        if (IsOpen)
            return;
        OpenCore();
        IsOpen = true;
    }

    /// <summary>Closes the port or socket; the levels are kept.</summary>
    public void Close()
    {
        if (!IsOpen)
            return;
        IsOpen = false;
        CloseCore();
    }

    /// <summary>Keeps a level and, when open, sends it scaled by <paramref name="dimming"/>.</summary>
    public void SetLevel(int unit, int channel, byte level, double dimming)
    {
        _levels[(unit, channel)] = level;
        if (!IsOpen)
            return;
        Send(unit, channel, Scale(level, dimming));
        Flush();
    }

    /// <summary>Sends every kept level again, scaled by <paramref name="dimming"/>.</summary>
    public void SendAll(double dimming)
    {
        if (!IsOpen)
            return;
        foreach (var ((unit, channel), level) in _levels)
            Send(unit, channel, Scale(level, dimming));
        Flush();
    }

    /// <summary>Sets every kept level to 0 and sends that.</summary>
    public void AllOff()
    {
        foreach (var key in _levels.Keys.ToList())
            _levels[key] = 0;
        SendAll(1);
    }

    /// <summary>A level scaled by the dimming (0..1), rounded.</summary>
    public static byte Scale(byte level, double dimming) =>
        (byte)Math.Round(level * Math.Clamp(dimming, 0, 1), MidpointRounding.AwayFromZero);

    public void Dispose() => Close();

    protected abstract void OpenCore();

    protected abstract void CloseCore();

    /// <summary>Sends (or buffers) one level; an address the network does not have is ignored.</summary>
    protected abstract void Send(int unit, int channel, byte level);

    /// <summary>Sends what <see cref="Send"/> buffered.</summary>
    protected virtual void Flush()
    {
    }
}
