namespace ZenriVel.Tray.Shows;

/// <summary>
/// A trigger group of an <see cref="InteractiveGroup"/>: a hardware input and the playlist it starts.
/// </summary>
public sealed class TriggeredSequences
{
    /// <summary>Creates a trigger group with a default trigger and an empty playlist.</summary>
    public TriggeredSequences()
    {
    }

    /// <summary>Deep copy: the trigger and the playlist are copied.</summary>
    public TriggeredSequences(TriggeredSequences other)
    {
        Trigger = new InputTrigger(other.Trigger);
        Playlist = new Playlist(other.Playlist);
    }

    /// <summary>Gets or sets the input that starts the playlist.</summary>
    public InputTrigger Trigger { get; set; } = new();

    /// <summary>Gets or sets the sequences the trigger starts.</summary>
    public Playlist Playlist { get; set; } = new();

    /// <summary>Returns whether both groups have equal triggers and playlists.</summary>
    public bool ValueEquals(TriggeredSequences? other)
    {
        return other is not null && Trigger.ValueEquals(other.Trigger) && Playlist.ValueEquals(other.Playlist);
    }

    /// <inheritdoc />
    public override string ToString() => Trigger.ToString();
}
