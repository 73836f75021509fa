using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.TestConsole;

/// <summary>
/// A test that can run on a prop of a preview, and whether it is chosen.
/// </summary>
public sealed class TestPreviewItem : ObservableObject
{
    private bool _isSelected;

    public TestPreviewItem(string name)
    {
        Name = name;
    }

    public string Name { get; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public override string ToString() => Name;
}
