/*
 * Shows the current license level and lets the user register a license either online or offline,
 * reporting each result in a message box. The constructor seeds the name and key fields, computes
 * the license description once, and then follows ActivationUpdate events. Online registration
 * validates the trimmed name and the normalized key, then sends them through a lazily created
 * ActivationInet. That object's token and error events are queued onto the UI dispatcher before
 * any message box is shown. CanRegister gates the form and drives ProgressVisible: it is cleared
 * while a request is out and set again when a result is handled. Cleanup detaches the handlers and
 * cancels any pending request.
 */
using Microsoft.Extensions.Logging;
using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Activation;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;
using ZenriVel.UI.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.UI.Services.Licensing;
using CommunityToolkit.Mvvm.Input;
using Properties = ZenriVel.UI.Properties;

namespace ZenriVel.Tray.License;

public partial class LicenseEntryViewModel : ViewModelBase
{
    private readonly IWindowService _windowService;
    private readonly IAppService _appService;
    private readonly ILicenseController _licenseController;

    private readonly string _heading;
    private bool _canRegister;
    /// <summary>
    /// Created on the first online attempt and reused afterwards, so its two event handlers are
    /// attached only once.
    /// </summary>
    private ActivationInet? _activationInet;

    private string? _key;
    private string? _name;
    /// <summary>
    /// Holds the Text of the last ActivationInet event. OnRegistrationError stores error text here,
    /// and the event-args overload of OnRegistrationCompleted stores the received token here too.
    /// The queued handlers then read it on the UI thread.
    /// </summary>
    private string? _registerError;

    public LicenseEntryViewModel(
        IWindowService windowService,
        IAppService appService,
        ILicenseController licenseController)
    {
        _heading = Properties.Resources.LicenseHeadingRegistration ?? string.Empty;

        _licenseKey = string.Empty;
        _licenseName = string.Empty;
        _currentLicenseDesc = string.Empty;
        _currentLicenseDetail = string.Empty;

        _windowService = windowService;
        _appService = appService;
        _licenseController = licenseController;

        // When license info is hidden, the CanRegister setter would force false anyway, so only
        // this branch enables the form and prefills the holder and key from the current
        // activation.
        if (_appService.ShowLicenseInfo)
        {
            CanRegister = true;

            LicenseName = licenseController.RALLEREXActivation.LicenseHolder;
            LicenseKey = licenseController.RALLEREXActivation.LicenseKeyWithDashes;
        }
        else
        {
            // The name is written to its backing field, so only LicenseKey raises a change
            // notification here.
            LicenseKey = _licenseName = "0";
        }

        // Computes the description and detail once; later changes arrive through the
        // ActivationUpdate subscription on the next line.
        OnLicenseUpdate(null, EventArgs.Empty);

        _licenseController.RALLEREXActivation.ActivationUpdate += OnLicenseUpdate;
    }

    public string RALLEREXStoreUrl => _licenseController.RALLEREXStoreUrl;

    public bool CanRegister
    {
        get => _canRegister;
        set
        {
            // Example: with ShowLicenseInfo false, any value becomes false and ProgressVisible
            // becomes false. With ShowLicenseInfo true and value false (a request is pending),
            // ProgressVisible becomes true.
            value &= _appService.ShowLicenseInfo;

            SetProperty(ref _canRegister, value);
            ProgressVisible = !value && _appService.ShowLicenseInfo;
        }
    }

    private void OnLicenseUpdate(object? sender, EventArgs c)
    {
        // In demo mode the demo heading is used; otherwise the level format is filled with the
        // feature level name and the SuperStar feature level name.
        CurrentLicenseDesc =
            _licenseController.RALLEREXActivation.DemoMode
                ? Properties.Resources.LicenseDemoHeading
                : string.Format(Properties.Resources.LicenseCurrentLevel,
                    _licenseController.RALLEREXActivation.FeatureLevelName,
                    _licenseController.RALLEREXActivation.SuperStarFeatureLevelName);

        // The checks are ordered, so reaching the max level wins over being activated. An
        // activated license, or one with any SuperStar ribbons, gets the upgrade text, and
        // everything else falls through to the demo detail.
        if (_licenseController.RALLEREXActivation.AtMaxFeatureLevel)
        {
            CurrentLicenseDetail = Properties.Resources.LicenseDetailMaxLevel;
        }
        else if (_licenseController.RALLEREXActivation.IsActivated
                 || _licenseController.RALLEREXActivation.SuperStarMaxRibbons > 0)
        {
            CurrentLicenseDetail = Properties.Resources.LicenseDetailUpgrade;
        }
        else
        {
            CurrentLicenseDetail = Properties.Resources.LicenseDetailDemo;
        }
    }

    [RelayCommand]
    private void OpenLinkToStore()
    {
        _appService.OpenUri(RALLEREXStoreUrl);
    }

    [RelayCommand]
    private async Task RegisterOnlineAsync()
    {
        _name = LicenseName.Trim();
        // The key is normalized before validation, so the empty and hex checks below see the
        // normalized form rather than the typed text.
        _key = RALLEREXActivation.NormalizeLicenseKey(LicenseKey);

        if (_appService.ProductVersion == null)
        {
            _windowService.ShowMessageBox(new MessageBoxOptions
                                          {
                                              Caption = _heading,
                                              Message = "Your product version cannot be found. Please reinstall this product."
                                          });

            return;
        }

        if (string.IsNullOrEmpty(_name))
        {
            _windowService.ShowMessageBox(new MessageBoxOptions
                                          {
                                              Caption = _heading,
                                              Message = Properties.Resources.NameIsRequired
                                          });

            return;
        }

        if (string.IsNullOrEmpty(_key))
        {
            _windowService.ShowMessageBox(new MessageBoxOptions
                                          {
                                              Caption = _heading,
                                              Message = Properties.Resources.LicenseKeyRequired
                                          });

            return;
        }

        // The normalized key must consist of hex characters only; anything else stops here with a
        // message and nothing is sent.
        if (!TextUtils.IsHexString(_key))
        {
            _windowService.ShowMessageBox(new MessageBoxOptions
                                          {
                                              Caption = _heading,
                                              Message = Properties.Resources.LicenseKeyInvalidCharacters
                                          });

            return;
        }

        try
        {
            // Disables the form and, through the setter, shows progress before the network call.
            // After a successful send it stays disabled until one of the event handlers re-enables
            // it.
            CanRegister = false;

            if (_activationInet is null)
            {
                _activationInet = new ActivationInet();

                _activationInet.AuthTokenReceived += OnRegistrationCompleted;
                _activationInet.RegistrationError += OnRegistrationError;
            }

            // The method returns once the send completes; the registration result arrives only
            // through AuthTokenReceived or RegistrationError.
            await _activationInet.SendAsync(_name, _key, RALLEREXActivation.Instance.ComputerId, false);

            return;
        }
        catch (Exception e)
        {
            _licenseController.Logger?.LogError(e, _heading);

            var message = Properties.Resources.ProblemOccurred + Environment.NewLine + e.Message;

            _windowService.ShowMessageBox(new MessageBoxOptions
                                          {
                                              Caption = _heading,
                                              Message = message
                                          });

            // Re-enables the form so the user can retry after the send throws.
            CanRegister = true;
        }
    }

    private void OnRegistrationError(object? sender, ActivationInet.ActivationEventArgs e)
    {
        _registerError = e.Text;

        // The message box is deferred to the UI dispatcher. If UIDispatcher.Dispatcher is null,
        // nothing is queued and CanRegister stays false.
        UIDispatcher.Dispatcher?.QueueAction(ShowRegistrationError, UIDispatcherPriority.Normal);
    }

    private void ShowRegistrationError()
    {
        var message = Properties.Resources.LicenseRegistrationError + Environment.NewLine + Environment.NewLine + _registerError;

        _windowService.ShowMessageBox(new MessageBoxOptions
                                      {
                                          Caption = _heading,
                                          Message = message
                                      });

        CanRegister = true;
    }

    private void ShowLicenseThanks()
    {
        var message = Properties.Resources.LicenseThanks + Environment.NewLine
                                         + Environment.NewLine
                                         + CurrentLicenseDesc + Environment.NewLine
                                         + Environment.NewLine
                                         + Properties.Resources.LicenseRestartApp;

        _windowService.ShowMessageBox(new MessageBoxOptions
                                      {
                                          Caption = _heading,
                                          Message = message
                                      });
    }

    private void OnRegistrationCompleted()
    {
        // Requires the token stored in _registerError plus the name and key captured at send time.
        // If any of these is empty, it reports an unexpected problem and re-enables the form
        // without activating.
        if (string.IsNullOrEmpty(_registerError)
            || string.IsNullOrEmpty(_name)
            || string.IsNullOrEmpty(_key))
        {
            _windowService.ShowMessageBox(new MessageBoxOptions
                                          {
                                              Caption = _heading,
                                              Message = Properties.Resources.LicenseUnexpectedProblem
                                          });

            CanRegister = true;

            return;
        }

        // The token, name and key are handed to activation, and the form is re-enabled whatever
        // the outcome. IsActivated then chooses between the thanks message and a warning that
        // includes ActivationIssue.
        RALLEREXActivation.Instance.ActivateRALLEREX(_registerError, _name, _key);
        CanRegister = true;

        if (RALLEREXActivation.Instance.IsActivated)
        {
            ShowLicenseThanks();
            return;
        }

        _licenseController.Logger?.LogWarning("Invalid activation information from server: " + RALLEREXActivation.Instance.ActivationIssue);

        var message = Properties.Resources.LicenseRegistrationError + Environment.NewLine + Environment.NewLine + Properties.Resources.LicenseMatchWarning + Environment.NewLine + Environment.NewLine + RALLEREXActivation.Instance.ActivationIssue;

        _windowService.ShowMessageBox(new MessageBoxOptions
                                      {
                                          Caption = _heading,
                                          Message = message
                                      });
    }

    /// <summary>
    /// Handler for AuthTokenReceived: it stores the token text, then queues the parameterless
    /// overload to run on the UI dispatcher.
    /// </summary>
    private void OnRegistrationCompleted(object? sender, ActivationInet.ActivationEventArgs e)
    {
        _registerError = e.Text;
        UIDispatcher.Dispatcher?.QueueAction(OnRegistrationCompleted, UIDispatcherPriority.Normal);
    }

    /// <summary>
    /// Removes the ActivationInet and ActivationUpdate handlers so the activation objects stop
    /// calling into this view model after cleanup, then cancels any request in progress.
    /// </summary>
    public override void Cleanup()
    {
        if (_activationInet is not null)
        {
            _activationInet.AuthTokenReceived -= OnRegistrationCompleted;
            _activationInet.RegistrationError -= OnRegistrationError;

            _activationInet.Cancel();
        }

        _licenseController.RALLEREXActivation.ActivationUpdate -= OnLicenseUpdate;

        base.Cleanup();
    }

    [RelayCommand]
    private void RegisterOffline()
    {
        // The thanks message appears only when offline registration reports true; a false result
        // shows nothing here.
        if (_appService.RegisterOffline())
        {
            ShowLicenseThanks();
        }
    }

    /// <summary>
    /// The toolkit generates LicenseKey, LicenseName, CurrentLicenseDesc, CurrentLicenseDetail and
    /// ProgressVisible with change notification. The constructor sets the string fields to empty
    /// first, so none starts null.
    /// </summary>
    [ObservableProperty]
    private string _licenseKey;

    [ObservableProperty]
    private string _licenseName;

    [ObservableProperty]
    private string _currentLicenseDesc;

    [ObservableProperty]
    private string _currentLicenseDetail;

    /// <summary>
    /// Written only by the CanRegister setter.
    /// </summary>
    [ObservableProperty]
    private bool _progressVisible;
}
