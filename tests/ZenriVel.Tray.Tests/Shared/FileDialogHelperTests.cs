/*
 * Checks the file-dialog helpers of WindowServiceBase through a fake subclass that answers every
 * open or save dialog with a preset path, or cancels when that path is null, and keeps the options
 * it was given. Each test then reads InitialDirectory, Filter, Title or Multiselect from those
 * options to see which folder memory a dialog used. Each instance points RALLEREXPath.DataFolder
 * at a fresh temp folder and Dispose puts it back and deletes it. The last test checks that the
 * closing checks of the same base class are asked in order.
 */
using ZenriVel.DotNetShared;
using ZenriVel.UI.Services.Files;
using ZenriVel.UI.Services.Windows;
using Xunit;

namespace ZenriVel.Tray.Tests.Shared;

/// <summary>
/// The file-dialog helpers remember the folder of the last confirmed choice, one memory per
/// file kind; an existing file's folder wins and a cancelled dialog changes nothing.
/// </summary>
[Collection(DataFolderCollection.Name)]
public sealed class FileDialogHelperTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own folder.
    /// </summary>
    private readonly string _root = Path.Combine(Path.GetTempPath(), "zv-dlg-" + Guid.NewGuid().ToString("N"));
    private readonly FakeWindowService _windows = new();

    /// <summary>
    /// DataFolder is static, which is why the class joins the data-folder collection instead of
    /// running alongside the other classes that set it.
    /// </summary>
    public FileDialogHelperTests() => RALLEREXPath.DataFolder = _root;

    public void Dispose()
    {
        RALLEREXPath.DataFolder = null!;
        // The folder exists only if something created it during the test.
        if (Directory.Exists(_root))
            Directory.Delete(_root, true);
    }

    /// <summary>
    /// The paths need not exist, since the fake dialog never touches the disk.
    /// </summary>
    private string InRoot(params string[] parts) => Path.Combine(new[] { _root }.Concat(parts).ToArray());

    [Fact]
    public void Show_dialogs_reopen_in_the_last_show_folder_but_sequence_dialogs_do_not()
    {
        _windows.Answer = InRoot("shows", "a.rxshow");
        // A confirmed answer comes back as a one-element array, and the title is passed through to
        // the dialog.
        Assert.Equal(new[] { _windows.Answer }, _windows.ChooseFilesToOpen(false, null, "Import"));
        Assert.Equal("Import", _windows.LastOpen!.Title);
        Assert.Equal(RALLEREXPath.ShowFileFilter(), _windows.LastOpen.Filter);

        _windows.Answer = null;
        // A cancel returns an empty array, yet the dialog still opens in "shows", the folder of
        // the last confirmed show choice.
        Assert.Empty(_windows.ChooseFilesToOpen(true, null));
        Assert.Equal(InRoot("shows"), _windows.LastOpen!.InitialDirectory);

        _windows.ChooseFilesToOpen(true, InRoot("other", "b.rxshow"));
        // A file passed in sends the dialog to that file's folder in place of the remembered one.
        Assert.Equal(InRoot("other"), _windows.LastOpen!.InitialDirectory);

        _windows.ShowOpenFileDialog(false);
        // The sequence dialog does not use the show memory, and its filter includes non-Rallerex
        // and backup files.
        Assert.NotEqual(InRoot("shows"), _windows.LastOpen!.InitialDirectory);
        Assert.Equal(RALLEREXPath.SequenceFileFilter(true, true), _windows.LastOpen.Filter);
    }

    [Fact]
    public void Sequence_names_share_one_memory()
    {
        _windows.Answer = InRoot("seq", "a.rxmus");
        _windows.ShowRALLEREXLibraryFileSelectionDialog(multiselect: true, defaultFilter: null, title: null);

        _windows.ShowMultiSequenceSelectionDialog(true, null, null);
        // The folder chosen through the library dialog is the one the multi-sequence dialog opens
        // in, so both names share one memory.
        Assert.Equal(InRoot("seq"), _windows.LastOpen!.InitialDirectory);
        Assert.True(_windows.LastOpen.Multiselect);
    }

    [Fact]
    public void Cue_and_show_save_dialogs_remember_their_own_folders()
    {
        _windows.Answer = InRoot("cues", "a.lorcue");
        _windows.GetFileBrowserFiles(true);
        _windows.Answer = InRoot("saved", "s.rxshow");
        Assert.Equal(_windows.Answer, ShowFileDialogHelper.PromptForSaveFilepath(_windows, string.Empty, null));

        _windows.Answer = null;
        _windows.GetFileBrowserFiles(true);
        // The cue dialog reopens in "cues" even though a save dialog was confirmed later, so the
        // two kinds keep separate memories.
        Assert.Equal(InRoot("cues"), _windows.LastOpen!.InitialDirectory);
        // A cancelled save prompt returns null, and the save dialog still opened in the remembered
        // "saved" folder.
        Assert.Null(ShowFileDialogHelper.PromptForSaveFilepath(_windows, string.Empty, null));
        Assert.Equal(InRoot("saved"), _windows.LastSave!.InitialDirectory);
    }

    [Fact]
    public void The_plain_open_dialog_has_no_filter_and_its_own_memory()
    {
        _windows.Answer = InRoot("any", "x.fseq");
        _windows.OpenFileDialog(false, null);
        _windows.Answer = null;

        // The null filter of the first call and the empty filter here both reach the dialog as an
        // empty Filter string.
        Assert.Empty(_windows.OpenFileDialog(false, ""));
        Assert.Equal(InRoot("any"), _windows.LastOpen!.InitialDirectory);
        Assert.Equal(string.Empty, _windows.LastOpen.Filter);
    }

    [Fact]
    public void Closing_checks_are_asked_in_order_until_one_refuses()
    {
        var asked = new List<string>();
        _windows.RegisterClosingMainCheck(new Check("a", true, asked));
        _windows.RegisterClosingMainCheck(new Check("b", false, asked));
        _windows.RegisterClosingMainCheck(new Check("c", true, asked));
        _windows.RegisterDisablingPlayerCheck(new Check("p", true, asked));

        // Checks a, b and c are asked in the order they were registered, and asking stops at b,
        // the first to refuse, so c is never asked.
        Assert.False(_windows.CanCloseMain());
        Assert.Equal(new[] { "a", "b" }, asked);
        // The player check sits in its own list, so the refusal by b does not affect it.
        Assert.True(_windows.CanDisablePlayer());
    }

    /// <summary>
    /// Each check adds its name to the shared list when asked and returns its fixed answer.
    /// </summary>
    private sealed record Check(string Name, bool Answer, List<string> Asked) : ICanCloseWindow
    {
        public bool CanCloseWindow()
        {
            Asked.Add(Name);
            return Answer;
        }
    }

    /// <summary>Answers every file dialog with <see cref="Answer"/> (null cancels) and keeps the options.</summary>
    private sealed class FakeWindowService : WindowServiceBase
    {
        public string? Answer { get; set; }
        public OpenFileDialogOptions? LastOpen { get; private set; }
        public SaveFileDialogOptions? LastSave { get; private set; }

        public override OpenFileDialogResult ShowOpenFileDialog(OpenFileDialogOptions options)
        {
            LastOpen = options;
            return Answer is null ? OpenFileDialogResult.Cancelled : new OpenFileDialogResult(true, new[] { Answer });
        }

        public override SaveFileDialogResult ShowSaveFileDialog(SaveFileDialogOptions options)
        {
            LastSave = options;
            return Answer is null ? SaveFileDialogResult.Cancelled : new SaveFileDialogResult(true, Answer);
        }

        /// <summary>
        /// Members outside the file dialogs throw, so any unexpected message box or window fails
        /// the test.
        /// </summary>
        public override MessageBoxResult ShowMessageBox(MessageBoxOptions options) => throw new NotSupportedException();
        public override bool? ShowDialog(object viewModel) => throw new NotSupportedException();
        public override void Show(object viewModel) => throw new NotSupportedException();
        public override void CloseDialog(object viewModel, bool? result) => throw new NotSupportedException();
    }
}
