namespace ZenriVel.UI.Threading;

/// <summary>
/// The UI thread of a window layer.
/// </summary>
public interface IUIDispatcher
{
    /// <summary>Runs the action on the UI thread and waits for it.</summary>
    void SendAction(Action action);

    /// <summary>Queues the action on the UI thread and returns at once.</summary>
    void QueueAction(Action action, UIDispatcherPriority priority);
}
