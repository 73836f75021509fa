using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// The kinds of interactive group. Jukebox is first: it is the value before the user chooses.
/// </summary>
public enum InteractiveGroupType
{
    /// <summary>Each trigger plays its playlist, one after another.</summary>
    Jukebox,

    /// <summary>Each trigger plays its playlist at once.</summary>
    Soundboard,

    /// <summary>Triggers start animations.</summary>
    MagicToy,
}

/// <summary>
/// A group of hardware-triggered playlists in a show. Equality stays by reference (the editor
/// finds the edited instance in the show's list); compare contents with <see cref="ValueEquals"/>.
/// </summary>
public sealed class InteractiveGroup : ObservableObject
{
    private InteractiveGroupType _type;
    private string _name = string.Empty;

    /// <summary>Creates an empty Jukebox group (for serializers).</summary>
    public InteractiveGroup()
    {
    }

    /// <summary>Creates an empty group of the given type.</summary>
    public InteractiveGroup(InteractiveGroupType type, string name)
    {
        _type = type;
        _name = name;
    }

    /// <summary>Deep copy: trigger groups, their triggers and playlists are copied.</summary>
    public InteractiveGroup(InteractiveGroup other)
    {
        _type = other._type;
        _name = other._name;
        TriggeredSequences = new ObservableCollection<TriggeredSequences>(other.TriggeredSequences.Select(t => new TriggeredSequences(t)));
    }

    /// <summary>Gets or sets the kind of group.</summary>
    public InteractiveGroupType Type
    {
        get => _type;
        set => SetProperty(ref _type, value);
    }

    /// <summary>Gets or sets the name shown to the user.</summary>
    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value ?? string.Empty);
    }

    /// <summary>Gets or sets the trigger groups.</summary>
    public ObservableCollection<TriggeredSequences> TriggeredSequences { get; set; } = new();

    /// <summary>
    /// Creates a trigger group (unit 1, input 1, named after its position) without adding it;
    /// the caller sets its input and adds it.
    /// </summary>
    public TriggeredSequences CreateTriggeredSequences()
    {
        return new TriggeredSequences
        {
            Trigger = new InputTrigger { Name = $"Trigger {TriggeredSequences.Count + 1}" },
        };
    }

    /// <summary>Returns whether both groups have the same type, name and equal trigger groups in the same order.</summary>
    public bool ValueEquals(InteractiveGroup? other)
    {
        return other is not null && Type == other.Type && string.Equals(Name, other.Name, StringComparison.Ordinal)
            && TriggeredSequences.Count == other.TriggeredSequences.Count
            && TriggeredSequences.Zip(other.TriggeredSequences).All(p => p.First.ValueEquals(p.Second));
    }

    /// <inheritdoc />
    public override string ToString() => $"{Name} ({Type}, {TriggeredSequences.Count} trigger groups)";
}
