/*
 * Wizard step with no settings of its own: Next starts disabled, and advancing succeeds at once.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Messaging;

namespace ZenriVel.Tray.SDCards;

public partial class DeviceChangeViewModel : ZenriVel.UI.ViewModelBase, ICardWizard {

    [ObservableProperty]
    bool isNextEnabled = false;

    public DeviceChangeViewModel() : base() {
        // Repeats the field default, so Next stays disabled until something sets it.
        IsNextEnabled = false;
    }

    public Task<bool> OnNextStepAsync() {
        return Task.FromResult(true);
    }
}
