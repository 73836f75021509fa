using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// A removable drive offered as an SD card.
/// </summary>
public partial class DriveItem : ObservableObject
{
    /// <summary>
    /// Creates a drive item.
    /// </summary>
    /// <param name="rootPath">The drive's root folder.</param>
    /// <param name="label">The volume label.</param>
    /// <param name="format">The file-system format, for example FAT32.</param>
    public DriveItem(string rootPath, string label, string format)
    {
        RootPath = rootPath;
        Label = label;
        Format = format;
    }

    /// <summary>The drive's root folder.</summary>
    public string RootPath { get; }

    /// <summary>The volume label.</summary>
    public string Label { get; }

    /// <summary>The file-system format.</summary>
    public string Format { get; }

    /// <summary>The text shown for the drive.</summary>
    public string DisplayName => string.IsNullOrEmpty(Label) ? $"{RootPath} ({Format})" : $"{Label} - {RootPath} ({Format})";

    /// <summary>Whether the user chose this drive.</summary>
    [ObservableProperty]
    private bool _isSelected;

    /// <inheritdoc/>
    public override string ToString() => DisplayName;
}
