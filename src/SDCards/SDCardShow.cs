using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// One show slot on an SD card.
/// </summary>
public partial class SDCardShow : ObservableObject
{
    /// <summary>The lowest slot number.</summary>
    public const int FirstNumber = 1;

    /// <summary>The highest slot number.</summary>
    public const int LastNumber = 9;

    /// <summary>
    /// Creates a slot.
    /// </summary>
    /// <param name="number">The slot number, 1 to 9; it is also the trigger input that starts the show.</param>
    /// <param name="name">The show's name.</param>
    /// <param name="exists">Whether the slot already holds a show on the card.</param>
    public SDCardShow(int number, string name, bool exists)
    {
        if (number < FirstNumber || number > LastNumber)
            throw new ArgumentOutOfRangeException(nameof(number), number, $"A show number is {FirstNumber} to {LastNumber}.");
        Number = number;
        Name = name;
        Exists = exists;
    }

    /// <summary>The slot number, which is also the trigger input number.</summary>
    public int Number { get; }

    /// <summary>The show's name.</summary>
    public string Name { get; }

    /// <summary>Whether the slot already holds a show on the card.</summary>
    public bool Exists { get; }

    /// <summary>Whether the user chose this slot.</summary>
    [ObservableProperty]
    private bool _isSelected;

    /// <inheritdoc/>
    public override string ToString() => Exists ? $"{Number}: {Name}" : $"{Number}: {Name} (empty)";
}
