using Xunit;

namespace ZenriVel.Tray.Tests;

/// <summary>
/// Tests that set the process-wide data folder (RALLEREXPath.DataFolder, ZENRIVEL_DATA) or the
/// file-dialog helpers' static folder memory run in this collection, alone.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class DataFolderCollection
{
    public const string Name = "DataFolder";
}
