namespace ZenriVel.Tray;

/// <summary>
/// Hands serial ports between the show's outputs and other users (the hardware utility).
/// </summary>
public interface IOutputPortControl
{
    /// <summary>
    /// Gives the port back to the show (<paramref name="giveBackToShow"/> true) or makes the show
    /// stop using and close it (false). Giving back a port the show never held does nothing.
    /// </summary>
    /// <param name="port">COM port number.</param>
    /// <param name="giveBackToShow">True to return the port to the show.</param>
    /// <param name="reason">Why, for the communication log.</param>
    void HandleCommPortControl(int port, bool giveBackToShow, string reason);

    /// <summary>Pauses the show's output on every serial port (the hardware utility takes over).</summary>
    void PauseSerialOutput();

    /// <summary>Resumes the show's serial output after <see cref="PauseSerialOutput"/>.</summary>
    void ResumeSerialOutput();
}
