namespace ZenriVel.UI.Services.Windows;

/// <summary>
/// The part of a window service that does not depend on the window layer: the registries of
/// closing-main and disabling-player checks.
/// </summary>
public abstract class WindowServiceBase : IWindowService
{
    private readonly List<ICanCloseWindow> _closingMainChecks = new();
    private readonly List<ICanCloseWindow> _disablingPlayerChecks = new();
    private readonly object _lock = new();

    public abstract MessageBoxResult ShowMessageBox(MessageBoxOptions options);

    public abstract bool? ShowDialog(object viewModel);

    public abstract void Show(object viewModel);

    public abstract void CloseDialog(object viewModel, bool? result);

    public abstract OpenFileDialogResult ShowOpenFileDialog(OpenFileDialogOptions options);

    public abstract SaveFileDialogResult ShowSaveFileDialog(SaveFileDialogOptions options);

    public void RegisterClosingMainCheck(ICanCloseWindow check)
    {
        ArgumentNullException.ThrowIfNull(check);
        lock (_lock)
        {
            if (!_closingMainChecks.Contains(check))
                _closingMainChecks.Add(check);
        }
    }

    public void RegisterDisablingPlayerCheck(ICanCloseWindow check)
    {
        ArgumentNullException.ThrowIfNull(check);
        lock (_lock)
        {
            if (!_disablingPlayerChecks.Contains(check))
                _disablingPlayerChecks.Add(check);
        }
    }

    public bool CanDisablePlayer() => AskAll(_disablingPlayerChecks);

    public bool CanCloseMain() => AskAll(_closingMainChecks);

    /// <summary>
    /// Asks the checks in the order they were registered and stops at the first refusal, so the
    /// user is not prompted again after cancelling.
    /// </summary>
    private bool AskAll(List<ICanCloseWindow> checks)
    {
        ICanCloseWindow[] snapshot;
        lock (_lock)
            snapshot = checks.ToArray();
        foreach (var check in snapshot)
        {
            if (!check.CanCloseWindow())
                return false;
        }
        return true;
    }
}
