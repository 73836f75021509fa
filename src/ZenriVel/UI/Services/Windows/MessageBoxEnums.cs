namespace ZenriVel.UI.Services.Windows;

/// <summary>Buttons of a message box (same numbers as WPF).</summary>
public enum MessageBoxButton
{
    OK = 0,
    OKCancel = 1,
    YesNoCancel = 3,
    YesNo = 4,
}

/// <summary>Icon of a message box (same numbers as WPF).</summary>
public enum MessageBoxImage
{
    None = 0,
    Error = 16,
    Question = 32,
    Warning = 48,
    Information = 64,
}

/// <summary>Answer of a message box (same numbers as WPF).</summary>
public enum MessageBoxResult
{
    None = 0,
    OK = 1,
    Cancel = 2,
    Yes = 6,
    No = 7,
}
