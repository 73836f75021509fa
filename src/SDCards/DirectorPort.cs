using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// One output port of a director, as assigned for an SD-card show.
/// </summary>
public partial class DirectorPort : ObservableObject
{
    /// <summary>
    /// Creates a port assignment.
    /// </summary>
    /// <param name="directorNumber">The director the port belongs to, from 1.</param>
    /// <param name="directorName">The director's display name.</param>
    /// <param name="portNumber">The port number on the director, from 1.</param>
    /// <param name="networkDesc">A description of the network the port drives.</param>
    /// <param name="portProtocol">The protocol on the port.</param>
    /// <param name="portSpeed">The serial speed of the port.</param>
    /// <param name="comment">A free comment, or null.</param>
    public DirectorPort(int directorNumber, string directorName, int portNumber, string networkDesc, PortProtocol portProtocol, int portSpeed, string? comment = null)
    {
        DirectorNumber = directorNumber;
        DirectorName = directorName;
        PortNumber = portNumber;
        NetworkDesc = networkDesc;
        _portProtocol = portProtocol;
        _portSpeed = portSpeed;
        _comment = comment;
    }

    /// <summary>
    /// Creates a copy of another port assignment.
    /// </summary>
    public DirectorPort(DirectorPort other)
        : this(other.DirectorNumber, other.DirectorName, other.PortNumber, other.NetworkDesc, other.PortProtocol, other.PortSpeed, other.Comment)
    {
    }

    /// <summary>The director the port belongs to, from 1.</summary>
    public int DirectorNumber { get; }

    /// <summary>The director's display name.</summary>
    public string DirectorName { get; }

    /// <summary>The port number on the director, from 1.</summary>
    public int PortNumber { get; }

    /// <summary>A description of the network the port drives.</summary>
    public string NetworkDesc { get; }

    /// <summary>The protocol on the port.</summary>
    [ObservableProperty]
    private PortProtocol _portProtocol;

    /// <summary>The serial speed of the port (one of the controller's RALLEREX serial speeds).</summary>
    [ObservableProperty]
    private int _portSpeed;

    /// <summary>A free comment, or null.</summary>
    [ObservableProperty]
    private string? _comment;

    /// <inheritdoc/>
    public override string ToString() => $"{DirectorName} port {PortNumber}: {NetworkDesc}, {PortProtocol}, {PortSpeed}";
}
