using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.UI;

/// <summary>
/// Base of every view model: property change notification and a cleanup hook.
/// </summary>
public abstract class ViewModelBase : ObservableObject
{
    protected ViewModelBase()
    {
    }

    /// <summary>
    /// Releases what the view model holds (event handlers, timers). Called when its view goes away.
    /// </summary>
    public virtual void Cleanup()
    {
    }
}
