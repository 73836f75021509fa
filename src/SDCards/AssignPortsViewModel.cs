using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// The view-model for the page that assigns ports.
/// </summary>
public partial class AssignPortsViewModel : ViewModelBase, ICardWizard
{
  private readonly IWindowService windowService;
  private readonly ISDCardsController cardsController;

  [ObservableProperty]
  int progress;

  [ObservableProperty]
  bool isCalculating;

  [ObservableProperty]
  bool isNextEnabled;

  [ObservableProperty]
  bool multiDirectorEnabled;

  /// <summary>
  /// Creates an instance of this class
  /// </summary>
  public AssignPortsViewModel(IWindowService windowService, ISDCardsController cardsController)
  {
    this.windowService = windowService;
    this.cardsController = cardsController;

    // Both derived flags are computed before the handlers are attached, so the page starts in a
    // consistent state even if no event ever fires.
    UpdateMultiDirector();

    CountPortAssignments();

    // These subscriptions are never removed, so the controller and its collection keep this
    // view-model alive for as long as they live.
    cardsController.PropertyChanged += CardsController_PropertyChanged;
    PortAssignments.CollectionChanged += PortAssignments_CollectionChanged;
  }

  /// <summary>
  /// The collection of port assigmnents
  /// </summary>
  public ObservableCollection<DirectorPort> PortAssignments => cardsController.PortAssignments;


  /// <summary>
  /// If true, a single director is configured for multiple ips
  /// </summary>
  public bool MultipleDirectors
  {
    get { return cardsController.MultipleDirectors; }
    set
    {
      if (cardsController.MultipleDirectors != value)
      {
        cardsController.MultipleDirectors = value;
        OnPropertyChanged(nameof(MultipleDirectors));
      }
    }
  }

  /// <summary>
  /// Edits the port
  /// </summary>
  [RelayCommand]
  void EditPort(DirectorPort? port)
  {
    if (port == null)
      return;

    // The dialog edits a copy; the original port changes only when the dialog returns true, so a
    // cancelled or closed dialog leaves it untouched.
    DirectorPort portCopy = new DirectorPort(port);

    EditPortSettingsViewModel portVM = new EditPortSettingsViewModel(windowService, cardsController, portCopy);

    if (windowService.ShowDialog(portVM) == true)
    {
      // Only protocol, speed and comment are copied back; any other field the dialog changes on
      // the copy is dropped.
      port.PortProtocol = portCopy.PortProtocol;
      port.PortSpeed = portCopy.PortSpeed;
      port.Comment = portCopy.Comment;
      CountPortAssignments(); // an edited protocol may change whether a port is assigned
    }

    portVM.Cleanup();
  }

  /// <summary>
  /// Adds the director
  /// </summary>
  [RelayCommand]
  void AddDirector(string? portCountText)
  {
    int wgPortCount;
    // A null or non-numeric parameter is ignored silently, so no director is added.
    if (int.TryParse(portCountText, out wgPortCount))
    {
      cardsController.AddDirector(wgPortCount);
    }
  }

  void UpdateMultiDirector()
  {
    // Multi-director mode needs all three: a WG director, more than one port on the first
    // director, and DIN14 generation.
    MultiDirectorEnabled = cardsController.DirectorKind == DirectorKind.WG && cardsController.FirstDirectorPortCount > 1 &&
                           cardsController.DirectorGen == DirectorGen.DIN14;
  }

  /// <summary>
  /// Called when the wizard page is about to turn, moving us on to this new page
  /// </summary>
  public Task<bool> OnNextStepAsync() => Task.FromResult(true);


  void CountPortAssignments()
  {
    // A port counts as assigned only with one of these three protocols; Next stays disabled until
    // at least one such port exists.
    int assignedPorts = PortAssignments.Count(port => port.PortProtocol == PortProtocol.ENTTEC || port.PortProtocol == PortProtocol.DMX512 ||
                                                      port.PortProtocol == PortProtocol.DMX512Enx);
    IsNextEnabled = assignedPorts > 0;
  }

  void CardsController_PropertyChanged(object? sender, PropertyChangedEventArgs e)
  {
    // A change of the kind, the first director's port count or the generation rechecks
    // MultiDirectorEnabled.
    if (e.PropertyName is nameof(ISDCardsController.DirectorKind) or nameof(ISDCardsController.FirstDirectorPortCount)
        or nameof(ISDCardsController.DirectorGen))
    {
      UpdateMultiDirector();
    }
  }

  void PortAssignments_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
  {
    CountPortAssignments();
  }
}
