namespace ZenriVel.UI.Threading;

/// <summary>
/// Runs work on the UI thread. The window layer sets <see cref="Dispatcher"/>; with none set
/// (tests, no window layer) the actions run at once on the calling thread.
/// </summary>
public static class UIDispatcher
{
    /// <summary>The window layer's UI thread, or null when there is none.</summary>
    public static IUIDispatcher? Dispatcher { get; set; }

    /// <summary>Runs the action on the UI thread and waits for it.</summary>
    public static void SendAction(Action action)
    {
        ArgumentNullException.ThrowIfNull(action);
        var dispatcher = Dispatcher;
        if (dispatcher is null)
            action();
        else
            dispatcher.SendAction(action);
    }

    /// <summary>Queues the action on the UI thread (runs it at once when there is none).</summary>
    public static void QueueAction(Action action, UIDispatcherPriority priority = UIDispatcherPriority.Normal)
    {
        ArgumentNullException.ThrowIfNull(action);
        var dispatcher = Dispatcher;
        if (dispatcher is null)
            action();
        else
            dispatcher.QueueAction(action, priority);
    }
}
