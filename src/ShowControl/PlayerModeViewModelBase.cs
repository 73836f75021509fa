/*
 * Base for player mode view models: a display name plus the PlayerMode it represents.
 */
using System.Diagnostics.CodeAnalysis;
using ZenriVel.UI;

namespace ZenriVel.Tray.ShowControl;

public abstract class PlayerModeViewModelBase : ViewModelBase
{
    public abstract string Name { get; }
    public abstract PlayerMode PlayerMode { get; }
}
