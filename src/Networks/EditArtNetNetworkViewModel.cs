/*
 * Edits an Art-Net network through the shared IP-network edit view model, adding a command that
 * puts the port back to the Art-Net default and an extra check before saving. The base class
 * checks run first, and the universe range is tested only if they pass.
 */
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.Tray.Models;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;
using Resources = ZenriVel.UI.Properties.Resources;
using ZenriVel.UI.Services.App;

namespace ZenriVel.Tray.Networks;

public sealed class EditArtNetNetworkViewModel : EditIPNetworkViewModelBase
{
    public EditArtNetNetworkViewModel(IWindowService windowService, IAppService appService, INetworksController networksController, ArtNetNetwork network) : base(
        windowService, appService, networksController, network)
    {
        // The command writes the default straight onto the network model, so it takes effect
        // without any other step.
        ResetPortCommand = new RelayCommand(() => ArtNetNetwork.Port = IPNetwork.DefaultArtNetPort);
    }

    public ArtNetNetwork ArtNetNetwork => (ArtNetNetwork) Network;
    public RelayCommand ResetPortCommand { get; }

    /// <summary>
    /// Verifies any properties about the network for saving, including that we don't have a validation error.
    /// </summary>
    protected override bool VerifyNetworkValuesForSave()
    {
        if (!base.VerifyNetworkValuesForSave()) 
        {
            return false;
        }
        // Equal start and end universes pass, so a single-universe range is allowed. For example,
        // start 5 and end 3 shows the error box and blocks the save.
        if (ArtNetNetwork.EndDmxUniverse < ArtNetNetwork.StartDmxUniverse)
        {
            WindowService.ShowMessageBox(new MessageBoxOptions
            {
                    Buttons = MessageBoxButton.OK,
                    Message = Resources.EndDmxUniverseSmallerError,
                    Caption = Resources.SaveNetworkError,
                    DefaultResult = MessageBoxResult.OK,
                    Image = MessageBoxImage.Error
                }
            );
            return false;
        }
        return true;
    }
}
