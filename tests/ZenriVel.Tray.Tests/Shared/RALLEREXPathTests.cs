/*
 * Tests RALLEREXPath with its static DataFolder pointed at a unique temp folder per test: folder
 * ids map to created subfolders, the environment variable supplies the data folder when none is
 * set, and the file filters are "label|glob" strings. Dispose puts the static back and deletes the
 * folder.
 */
using ZenriVel.DotNetShared;
using Xunit;

namespace ZenriVel.Tray.Tests.Shared;

[Collection(DataFolderCollection.Name)]
public sealed class RALLEREXPathTests : IDisposable
{
    private readonly string _root = Path.Combine(Path.GetTempPath(), "zv-path-" + Guid.NewGuid().ToString("N"));

    public RALLEREXPathTests() => RALLEREXPath.DataFolder = _root;

    public void Dispose()
    {
        RALLEREXPath.DataFolder = null!;
        if (Directory.Exists(_root))
            Directory.Delete(_root, true);
    }

    [Fact]
    public void Folders_are_created_under_the_data_folder()
    {
        // Documents is the data folder itself; every other id is a subfolder directly under it,
        // created when it is asked for and the same path whether asked through the static or
        // through Instance.
        Assert.Equal(_root, RALLEREXPath.GetDirectory(PathIds.Documents));
        foreach (var id in Enum.GetValues<PathIds>().Where(id => id != PathIds.Documents))
        {
            var folder = RALLEREXPath.Instance.GetDirectory(id);
            Assert.Equal(_root, Path.GetDirectoryName(folder));
            Assert.True(Directory.Exists(folder));
            Assert.Equal(folder, RALLEREXPath.GetDirectory(id));
        }
    }

    [Fact]
    public void The_environment_variable_names_the_default_data_folder()
    {
        // The variable's previous value is kept so the finally block can restore it.
        var before = Environment.GetEnvironmentVariable(RALLEREXPath.DataFolderVariable);
        try
        {
            // With DataFolder unset, the path comes from the environment variable: the show files
            // sit in "Shows" under it.
            RALLEREXPath.DataFolder = null!;
            Environment.SetEnvironmentVariable(RALLEREXPath.DataFolderVariable, _root);
            Assert.Equal(Path.Combine(_root, "Shows"), RALLEREXPath.GetDirectory(PathIds.ShowFile));
        }
        finally
        {
            Environment.SetEnvironmentVariable(RALLEREXPath.DataFolderVariable, before);
        }
    }

    [Fact]
    public void Filters_are_label_and_glob_pairs()
    {
        Assert.Equal("Show files|*.rxshow", RALLEREXPath.Instance.ShowFileFilter());
        Assert.Equal(RALLEREXPath.ShowFileFilter(), RALLEREXPath.Instance.ShowFileFilter());

        // Splitting on '|' gives label and glob in turn, so the plain filter has 2 parts and the
        // full one 6, which makes three label/glob pairs.
        Assert.Equal(2, RALLEREXPath.SequenceFileFilter(false, false).Split('|').Length);
        var all = RALLEREXPath.Instance.SequenceFileFilter(showNonRallerexFiles: true, showBackupFiles: true).Split('|');
        Assert.Equal(6, all.Length);
        Assert.Contains("*.fseq", all);
        // The last glob, the sixth part, also names backups of musical sequences.
        Assert.Contains("*.rxmus.bak", all[5]);
    }
}
