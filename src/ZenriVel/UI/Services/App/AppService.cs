using System.IO.Compression;
using System.Reflection;
using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Activation;
using ZenriVel.Tray;
using ZenriVel.Tray.Stubs;
using ZenriVel.UI.Services.Themes;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.UI.Services.App;

/// <summary>
/// The program's app service: its own name and version, and the doors to other programs, the file
/// manager and the browser (through the launch stand-in).
/// </summary>
public sealed class AppService : IAppService
{
    /// <summary>File-dialog filter of a network settings archive.</summary>
    public const string NetworkSettingsFilter = "Network settings|*.zip";

    /// <summary>
    /// Captions shared by the data folder messages and by the import and export messages.
    /// </summary>
    private const string DataFolderCaption = "Data folder";
    private const string NetworkSettingsCaption = "Network settings";
    private static readonly Assembly _assembly = typeof(AppService).Assembly;
    private readonly IWindowService _windowService;

    public AppService(IWindowService windowService)
    {
        _windowService = windowService;
    }

    /// <summary>The running program's controllers; set once they exist (the settings follow a moved data folder).</summary>
    public BootstrapController? Bootstrap { get; set; }

    /// <inheritdoc/>
    public string VersionString =>
        _assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion.Split('+')[0]
        ?? ProductVersion?.ToString() ?? "0.0.0";

    /// <inheritdoc/>
    public string ProductName => _assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? _assembly.GetName().Name ?? "ZenriVel Tray";

    /// <inheritdoc/>
    public string Copyright => _assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;

    /// <inheritdoc/>
    public Version? ProductVersion => _assembly.GetName().Version;

    /// <inheritdoc/>
    public bool ShowLicenseInfo => true;

    /// <inheritdoc/>
    public bool AutoLaunch
    {
        // Reads and writes LoginStart.Enabled directly; nothing is cached here.
        get => LoginStart.Enabled;
        set => LoginStart.Enabled = value;
    }

    /// <inheritdoc/>
    /// <remarks>Made on first use, starting on the stored theme (<see cref="TraySettings.ThemeName"/>) once <see cref="Bootstrap"/> is set.</remarks>
    public IThemeService ThemeService => _themeService ??= new ConsoleThemeService(Bootstrap?.TraySettings.Settings.ThemeName);

    /// <summary>
    /// Made on the first read of ThemeService and reused after; if that read comes before Bootstrap
    /// is set, the service starts with a null theme name and keeps it.
    /// </summary>
    private IThemeService? _themeService;

    /// <inheritdoc/>
    public void EditFile(string filepath) => Launcher.Launch($"edit {filepath}");

    /// <inheritdoc/>
    public void OpenFileLocation(string filepath) => Launcher.Launch($"file manager, select {filepath}");

    /// <inheritdoc/>
    public void ExploreFolder(string folder) => Launcher.Launch($"file manager {folder}");

    /// <inheritdoc/>
    public bool ChangeRALLEREXFolder()
    {
        // The current folder seeds the dialog: its parent becomes the starting folder and its own
        // name the file name, so the user picks or types the new folder's path.
        var oldFolder = RALLEREXPath.DataFolder;
        var answer = _windowService.ShowSaveFileDialog(new SaveFileDialogOptions
        {
            Title = "Choose the new data folder",
            InitialDirectory = Path.GetDirectoryName(oldFolder) ?? string.Empty,
            FileName = Path.GetFileName(oldFolder),
        });
        // A cancelled dialog or a blank name changes nothing.
        if (!answer.DialogResult || string.IsNullOrWhiteSpace(answer.FileName))
            return false;
        // Compared ordinally after full-path normalisation, so picking the same folder returns
        // false untouched, while a path that differs only in letter case counts as a new folder.
        var newFolder = Path.GetFullPath(answer.FileName);
        if (string.Equals(newFolder, oldFolder, StringComparison.Ordinal))
            return false;
        try
        {
            // Only I/O and access errors and the InvalidOperationException from MoveDataFolder's
            // checks are shown and turned into false; any other exception reaches the caller.
            MoveDataFolder(oldFolder, newFolder);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or InvalidOperationException)
        {
            ShowMessage(DataFolderCaption, $"The data folder was not moved to {newFolder}: {e.Message}");
            return false;
        }
        // Reached only after a move; when Bootstrap is still null the relocation is skipped and
        // the method still returns true.
        Bootstrap?.TraySettings.Relocate(Program.SettingsFilePath);
        return true;
    }

    /// <inheritdoc/>
    public void OpenUri(string uri) => Launcher.Launch($"browser {uri}");

    /// <inheritdoc/>
    public bool RegisterOffline()
    {
        var answer = _windowService.ShowOpenFileDialog(new OpenFileDialogOptions
        {
            Title = "Choose the activation file",
            Filter = RALLEREXActivation.ActivationFileFilter,
            InitialDirectory = RALLEREXPath.GetDirectory(PathIds.Documents),
        });
        // A cancelled dialog returns false with no message.
        if (!answer.DialogResult)
            return false;
        var activation = RALLEREXActivation.Instance;
        // Acceptance returns true at once; on refusal the activation's reported issue is shown on
        // its own line under the message.
        if (activation.ActivateFromFile(answer.FileName))
            return true;
        ShowMessage("Offline registration", $"The activation file was not accepted.{Environment.NewLine}{activation.ActivationIssue}");
        return false;
    }

    /// <inheritdoc/>
    public void StartSequencer(SequencerCmdLineArgs args)
    {
        // Builds the command word by word: the sequencer word, each requested new-sequence flag in
        // turn, then each file in double quotes so a path with spaces stays one word. For example,
        // NewMusicalSequence with the file a b.seq gives: sequencer --new-musical "a b.seq".
        var words = new List<string> { "sequencer" };
        if (args.NewAnimationSequence)
            words.Add("--new-animation");
        if (args.NewMusicalSequence)
            words.Add("--new-musical");
        words.AddRange(args.FilesToEdit.Select(f => $"\"{f}\""));
        Launcher.Launch(string.Join(" ", words));
    }

    /// <inheritdoc/>
    public void StartHardwareUtility() => Launcher.Launch("hardware utility");

    /// <inheritdoc/>
    public void StartServoDogUtility() => Launcher.Launch("ServoDog utility");

    /// <inheritdoc/>
    public void StartPixCon16Config() => Launcher.Launch("PixCon16 configuration");

    /// <inheritdoc/>
    public void ImportNetworkSettings()
    {
        var answer = _windowService.ShowOpenFileDialog(new OpenFileDialogOptions
        {
            Title = "Import network settings",
            Filter = NetworkSettingsFilter,
            InitialDirectory = RALLEREXPath.GetDirectory(PathIds.Documents),
        });
        if (!answer.DialogResult)
            return;
        var networksFolder = RALLEREXPath.GetDirectory(PathIds.Networks);
        // The staging folder sits beside the networks folder, under the same parent, named
        // .import- followed by 32 hex digits, so imports never share one; the finally block
        // removes it on every path.
        var unpacked = Path.Combine(Path.GetDirectoryName(networksFolder)!, $".import-{Guid.NewGuid():N}");
        try
        {
            // Only files at the archive's top level count; they are unpacked aside first, so a
            // broken archive leaves the stored networks as they were.
            using (var zip = ZipFile.OpenRead(answer.FileName))
            {
                // An entry is top level when its full name equals its name: folder entries have an
                // empty Name and nested files carry a path prefix, so both drop out. For example,
                // nets.xml stays, while sub/ and sub/nets.xml do not.
                var entries = zip.Entries.Where(e => e.Name.Length > 0 && e.FullName == e.Name).ToList();
                if (entries.Count == 0)
                {
                    // Returning here still runs the finally block, which finds no staging folder
                    // to delete.
                    ShowMessage(NetworkSettingsCaption, $"{answer.FileName} holds no network settings.");
                    return;
                }
                // Two top-level entries with the same name make ExtractToFile throw, which the
                // catch below reports before any stored file is touched.
                Directory.CreateDirectory(unpacked);
                foreach (var entry in entries)
                    entry.ExtractToFile(Path.Combine(unpacked, entry.Name));
            }
            // Only once every entry is unpacked are the stored files deleted and the staged ones
            // moved in; subfolders of the networks folder are left as they are.
            foreach (var file in Directory.GetFiles(networksFolder))
                File.Delete(file);
            foreach (var file in Directory.GetFiles(unpacked))
                File.Move(file, Path.Combine(networksFolder, Path.GetFileName(file)));
        }
        catch (Exception e) when (e is IOException or InvalidDataException or UnauthorizedAccessException)
        {
            // Failures are reported, not rethrown; InvalidDataException covers an archive the zip
            // reader cannot read.
            ShowMessage(NetworkSettingsCaption, $"The network settings could not be imported: {e.Message}");
        }
        finally
        {
            if (Directory.Exists(unpacked))
                Directory.Delete(unpacked, true);
        }
    }

    /// <inheritdoc/>
    public void ExportNetworkSettings()
    {
        // Only the top-level files of the networks folder are exported, and an empty folder is
        // reported before any dialog opens.
        var files = Directory.GetFiles(RALLEREXPath.GetDirectory(PathIds.Networks));
        if (files.Length == 0)
        {
            ShowMessage(NetworkSettingsCaption, "There are no network settings to export.");
            return;
        }
        var answer = _windowService.ShowSaveFileDialog(new SaveFileDialogOptions
        {
            Title = "Export network settings",
            Filter = NetworkSettingsFilter,
            InitialDirectory = RALLEREXPath.GetDirectory(PathIds.Documents),
            FileName = "Networks.zip",
        });
        if (!answer.DialogResult)
            return;
        // The archive is written under a .tmp name beside the target and moved over it only once
        // it is complete, so an existing export is replaced only by a finished one; on failure the
        // partial temp file is deleted.
        var temp = answer.FileName + ".tmp";
        try
        {
            using (var zip = ZipFile.Open(temp, ZipArchiveMode.Create))
            {
                foreach (var file in files)
                    zip.CreateEntryFromFile(file, Path.GetFileName(file));
            }
            File.Move(temp, answer.FileName, overwrite: true);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            if (File.Exists(temp))
                File.Delete(temp);
            ShowMessage(NetworkSettingsCaption, $"The network settings could not be exported: {e.Message}");
        }
    }

    /// <inheritdoc/>
    public IEnumerable<FtdiSerialPort> GetFTDISerialPorts() =>
        SerialDevices.Ports.Select(p => new FtdiSerialPort(p.Number, p.Name, SerialDevices.MaxSpeed)).ToArray();

    /// <summary>
    /// Each message shows only a caption and its text in the window service's message box.
    /// </summary>
    private void ShowMessage(string caption, string message) =>
        _windowService.ShowMessageBox(new MessageBoxOptions { Caption = caption, Message = message });

    /// <summary>
    /// Copies the data folder's content to an empty or new folder, makes that the data folder, then
    /// removes the old content (what cannot be removed stays).
    /// </summary>
    private static void MoveDataFolder(string oldFolder, string newFolder)
    {
        // The parent gets exactly one trailing separator before the ordinal prefix test, so
        // C:\Data2 is not inside C:\Data, while C:\Data\x is.
        static bool Inside(string folder, string parent) =>
            folder.StartsWith(parent.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal);
        // Nesting is refused either way, because the copy would walk into its own output, and
        // deleting the old folder afterwards would also delete a new folder inside it.
        if (Inside(newFolder, oldFolder) || Inside(oldFolder, newFolder))
            throw new InvalidOperationException("the new folder may not lie inside the old one, nor the old inside the new.");
        // The target may not be a file and, if it exists, must be empty; since File.Copy below
        // does not overwrite, no existing data is replaced.
        if (File.Exists(newFolder) || (Directory.Exists(newFolder) && Directory.EnumerateFileSystemEntries(newFolder).Any()))
            throw new InvalidOperationException("that folder is not empty.");
        Directory.CreateDirectory(newFolder);
        if (Directory.Exists(oldFolder))
        {
            // Every folder, empty ones included, is made first, so each file's parent exists
            // before the copies; relative paths keep the old layout.
            foreach (var dir in Directory.GetDirectories(oldFolder, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(Path.Combine(newFolder, Path.GetRelativePath(oldFolder, dir)));
            foreach (var file in Directory.GetFiles(oldFolder, "*", SearchOption.AllDirectories))
                File.Copy(file, Path.Combine(newFolder, Path.GetRelativePath(oldFolder, file)));
        }
        // The switch comes only after every file has been copied; a failed copy throws before this
        // line, so the old folder stays in use.
        RALLEREXPath.DataFolder = newFolder;
        try
        {
            // Removing the old folder is best effort: I/O and access errors are swallowed, so the
            // move still counts as done.
            if (Directory.Exists(oldFolder))
                Directory.Delete(oldFolder, true);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            // Left behind; the new folder is in use.
        }
    }
}
