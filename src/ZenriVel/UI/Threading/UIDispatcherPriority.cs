namespace ZenriVel.UI.Threading;

/// <summary>Priority of queued UI work (same order as WPF's DispatcherPriority).</summary>
public enum UIDispatcherPriority
{
    Background = 4,
    Normal = 9,
    Render = 7,
}
