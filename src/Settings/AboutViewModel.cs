using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.DotNetShared.Activation;
using ZenriVel.DotNetShared;
using System;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.Settings
{
    /// <summary>
    /// View model for the about page
    /// </summary>
    public sealed partial class AboutViewModel : ZenriVel.UI.ViewModelBase
    {
        private readonly IAppService appService;
        private readonly IClipboardService clipboardService;
        private readonly ILORActivation activation;
        private readonly RALLEREXSystemInfo sysInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appService">The app service to use</param>
        /// <param name="clipboardService">The clipboard service to use</param>
        /// <param name="activation">The activation service to use</param>
        public AboutViewModel(IAppService appService, IClipboardService clipboardService, ILORActivation activation)
        {
            this.appService = appService;
            this.clipboardService = clipboardService;
            this.activation = activation;

            // System info is captured once; later refreshes reuse this same instance and only
            // re-read app and activation values.
            this.sysInfo = new RALLEREXSystemInfo();

            // Built before subscribing, so the text is filled even if no activation update ever
            // fires.
            this.UpdateAboutText();
            // The activation service can outlive this page, so Cleanup must remove this handler or
            // the page stays referenced and keeps rebuilding text.
            activation.ActivationUpdate += this.Activation_ActivationUpdate;
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            this.activation.ActivationUpdate -= this.Activation_ActivationUpdate;
        }

        private void Activation_ActivationUpdate(object? sender, EventArgs e)
        {
            this.UpdateAboutText();
        }

        private void UpdateAboutText()
        {
            this.AboutText = TextUtils.FormatAboutText(this.appService.ProductName, this.appService.VersionString, this.sysInfo, this.appService.Copyright);
        }

        /// <summary>
        /// The command to copy the about text to the clipboard
        /// </summary>
        [RelayCommand]
        private void CopyToClipboard()
        {
            // The result of the clipboard call is discarded, so a failed copy gives no feedback.
            _ = this.clipboardService.SetUnicodeText(this.AboutText);
        }

        /// <summary>
        /// The about text to show
        /// </summary>
        [ObservableProperty]
        private string aboutText = "";
    }
}
