/*
 * Final wizard step whose options mirror settings on the shared cards controller. The constructor
 * loads the controller's current values, except the day and time, which start from the local clock
 * and are not written back until changed. Each setter pushes a changed value to the controller.
 * Whether a time can be set follows the controller's DirectorKind, tracked through its
 * PropertyChanged event. Next is enabled from the start, and the step always completes.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Messaging;
using System.Diagnostics.CodeAnalysis;

namespace ZenriVel.Tray.SDCards;

public partial class FinalOptionsViewModel : ZenriVel.UI.ViewModelBase, ICardWizard {
    private readonly ZenriVel.UI.Services.Windows.IWindowService _windowService;
    private readonly ISDCardsController _cardsController;

    private bool _lockStep;
    private bool _stripMp3Tags;
    private bool _lightsOffAtEnd;
    private bool _noInterruptions;
    private bool _setTime;
    private TimeSpan _setTimeOfDay;
    private int _setTimeDayOfWeek;

    public FinalOptionsViewModel(ZenriVel.UI.Services.Windows.IWindowService windowService, ISDCardsController cardsController) : base() {
        _windowService = windowService;
        _cardsController = cardsController;
        IsNextEnabled = true;

        _lockStep = _cardsController.LockStep;
        _setTime = _cardsController.SetTime;
        _stripMp3Tags = _cardsController.StripMp3Tags;
        _lightsOffAtEnd = _cardsController.LightsOffAtEnd;
        // Stored as the inverse: for example, Interruptible true gives NoInterruptions false.
        _noInterruptions = !_cardsController.Interruptible;
        var now = DateTime.Now;
        // DayOfWeek values run from Sunday = 0 to Saturday = 6, so a Wednesday start gives 3.
        _setTimeDayOfWeek = (int)now.DayOfWeek;
        _setTimeOfDay = now.TimeOfDay;

        // Delay start is only support by the classic ones
        _canSetTime = _cardsController.DirectorKind == DirectorKind.Classic;

        // Assigning CanSetTime also raises a change for SetTime, through NotifyPropertyChangedFor,
        // so bound views refresh both properties.
        _cardsController.PropertyChanged += (sender, e) => {
            if (e.PropertyName == nameof(ISDCardsController.DirectorKind)) {
                CanSetTime = _cardsController.DirectorKind == DirectorKind.Classic;
            }
        };
    }

    public bool LockStep {
        get => _lockStep;
        set {
            if (SetProperty(ref _lockStep, value)) {
                _cardsController.LockStep = value;
            }
        }
    }

    public bool StripMp3Tags {
        get => _stripMp3Tags;
        set {
            if (SetProperty(ref _stripMp3Tags, value)) {
                _cardsController.StripMp3Tags = value;
            }
        }
    }

    public bool LightsOffAtEnd {
        get => _lightsOffAtEnd;
        set {
            if (SetProperty(ref _lightsOffAtEnd, value)) {
                _cardsController.LightsOffAtEnd = value;
            }
        }
    }

    public bool NoInterruptions {
        get => _noInterruptions;
        set {
            if (SetProperty(ref _noInterruptions, value)) {
                // Written back inverted: ticking NoInterruptions sets Interruptible to false.
                _cardsController.Interruptible = !value;
            }
        }
    }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(SetTime))]
    bool _canSetTime = true;

    public bool SetTime {
        // The stored choice survives a kind change. With _setTime true, a switch away from Classic
        // makes this read false, and a switch back to Classic makes it true again.
        get => _setTime && _canSetTime;
        set {
            // Compares against _setTime rather than the combined getter, so a value set while
            // CanSetTime is false is still stored and forwarded.
            if (SetProperty(ref _setTime, value)) {
                _cardsController.SetTime = value;
            }
        }
    }

    public TimeSpan SetTimeOfDay {
        get => _setTimeOfDay;
        set {
            if (SetProperty(ref _setTimeOfDay, value)) {
                _cardsController.SetTimeOfDay = value;
            }
        }
    }

    public int SetTimeDayOfWeek {
        get => _setTimeDayOfWeek;
        set {
            if (SetProperty(ref _setTimeDayOfWeek, value)) {
                // Values outside 0 to 6 are kept here but not forwarded. For example, 7 stays in
                // this view model while the controller keeps its previous day.
                if (Enum.IsDefined(typeof(DayOfWeek), value)) {
                    _cardsController.SetTimeDayOfWeek = (DayOfWeek)value;
                }
            }
        }
    }

    private bool _isNextEnabled;

    /// <summary>
    /// Plain property without change notification, so a binding reads the value set in the
    /// constructor and sees no later updates.
    /// </summary>
    public bool IsNextEnabled {
        get {
            return _isNextEnabled;
        }
        set {
            _isNextEnabled = value;
        }
    }

    /// <summary>
    /// No validation happens here; the options were already pushed to the controller by the
    /// setters.
    /// </summary>
    public Task<bool> OnNextStepAsync() {
        return Task.FromResult(true);
    }
}
