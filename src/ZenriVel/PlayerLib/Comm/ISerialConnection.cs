namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// An open serial port: sends frames and reads the frames that come back.
/// </summary>
public interface ISerialConnection : IDisposable
{
    /// <summary>Sends one frame.</summary>
    void Write(byte[] frame);

    /// <summary>Waits up to <paramref name="timeout"/> for the next reply frame; null when none comes.</summary>
    byte[]? Read(TimeSpan timeout);
}
