using CommunityToolkit.Mvvm.Input;
using ZenriVel.Tray.Networks;
using ZenriVel.UI;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZenriVel.Tray.Shows
{
    /// <summary>
    /// Represents the ViewModel for editing the options of a RALLEREX <see cref="Show"/>.
    /// </summary>
    public sealed class EditShowOptionsViewModel : ViewModelBase
    {
        /// <summary>
        /// <see cref="IShowsController"/> instance used by this view model.
        /// </summary>
        private readonly IShowsController _showsController;

        /// <summary>
        /// <see cref="INetworksController"/> instance used by this view model.
        /// </summary>
        private readonly INetworksController _networksController;

        /// <summary>
        /// The <see cref="Show"/> instanced managed by this ViewModel.
        /// </summary>
        private readonly Show _showInstance;

        /// <summary>
        /// The collection of available RALLEREX Networks that can be selected.
        /// </summary>
        private readonly ObservableCollection<RALLEREXNetworkInfo> _availableRALLEREXNetworks;

        /// <summary>
        /// Backing Field for <see cref="SelectedRALLEREXNetwork"/>.
        /// </summary>
        private RALLEREXNetworkInfo? _selectedRALLEREXNetwork;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditShowOptionsViewModel" /> class.
        /// </summary>
        /// <param name="showsController"><see cref="IShowsController"/> to use with this view model.</param>
        /// <param name="networksController"><see cref="INetworksController"/> to use with this view model.</param>
        /// <param name="show">The show to edit (changed in place).</param>
        public EditShowOptionsViewModel(IShowsController showsController, INetworksController networksController, Show show)
        {
            _showsController = showsController;
            _networksController = networksController;
            _showInstance = show;

            // The list is filled once here, so networks that appear later are not offered until a
            // new view model is created.
            var available = this.Networks.GetAvailableRALLEREXNetworks();
            _availableRALLEREXNetworks = new ObservableCollection<RALLEREXNetworkInfo>(available);
            // This is matched on Number against the show's stored network. The result is null when
            // that network is not among the available ones. Assigning the field directly means the
            // show is not written back during construction.
            _selectedRALLEREXNetwork = this.AvailableRALLEREXNetworks.FirstOrDefault(x => x.Number == this.Show.StartupTrigger.Network);
        }

        /// <summary>
        /// Gets the <see cref="IShowsController"/> used by this view model.
        /// </summary>
        private IShowsController Controller => _showsController;

        /// <summary>
        /// Gets the <see cref="INetworksController"/> used by this view model.
        /// </summary>
        private INetworksController Networks => _networksController;

        /// <summary>
        /// Gets the <see cref="Show"/> instance that the view should act upon.
        /// </summary>
        public Show Show => _showInstance;

        /// <summary>
        /// Gets the maximum unit ID that can be used on a RALLEREX network.
        /// </summary>
        public int MaxRALLEREXUnitId => this.Networks.MaxRALLEREXUnitId;

        /// <summary>
        /// Gets a flag to indicate whether or not the controller allows startup types to be used for shows.
        /// </summary>
        public bool AreStartupTypesAllowed => this.Controller.AreInteractiveGroupsAllowed;

        /// <summary>
        /// Gets the collection of available RALLEREX Networks that the user can select from for startup triggers.
        /// </summary>
        public ObservableCollection<RALLEREXNetworkInfo> AvailableRALLEREXNetworks => _availableRALLEREXNetworks;

        /// <summary>
        /// Gets or sets the currently selected <see cref="RALLEREXNetworkInfo"/> instance.
        /// </summary>
        public RALLEREXNetworkInfo? SelectedRALLEREXNetwork
        {
            get => _selectedRALLEREXNetwork;
            set
            {
                // The show is written only when the selection actually changes, so setting the
                // same value again leaves StartupTrigger untouched.
                if (SetProperty(ref _selectedRALLEREXNetwork, value))
                {
                    // A null selection stores 0. The byte cast keeps only the low 8 bits of
                    // Number, so a value above 255 would wrap.
                    this.Show.StartupTrigger.Network = (byte)(_selectedRALLEREXNetwork?.Number ?? 0);
                }
            }
        }
    }
}
