/*
 * Wraps a LicenseEntryViewModel built from the same services and adds a badge that reads "Demo
 * Limits Apply" while the activation is in demo mode and is empty otherwise. The badge is computed
 * once in the constructor and recomputed on every ActivationUpdate, separately from the entry view
 * model's own handler for that event.
 */
using ZenriVel.Tray.ControllerSetup;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.UI.Services.Licensing;

namespace ZenriVel.Tray.License;

public sealed class LicensePageViewModel : ViewModelBase
{
    private readonly LicenseEntryViewModel _licenseEntry;
    private readonly ILicenseController _licenseController;

    private string _licenseBadgeText;

    public LicensePageViewModel(
        IWindowService windowService,
        IAppService appService,
        ILicenseController licenseController)
    {
        _licenseBadgeText = string.Empty;

        _licenseController = licenseController;

        _licenseEntry = new LicenseEntryViewModel(windowService, appService, licenseController);

        OnLicenseUpdate(null, EventArgs.Empty);

        _licenseController.RALLEREXActivation.ActivationUpdate += OnLicenseUpdate;
    }

    public LicenseEntryViewModel LicenseEntry => _licenseEntry;

    public string LicenseBadgeText
    {
        get => _licenseBadgeText;
        // SetProperty raises a change notification only when the text actually differs, so
        // repeated updates in the same mode do not notify the view.
        private set => SetProperty(ref _licenseBadgeText, value);
    }

    private void OnLicenseUpdate(object? sender, EventArgs c)
    {
        LicenseBadgeText = _licenseController.RALLEREXActivation.DemoMode ? "Demo Limits Apply" : string.Empty;
    }
}
