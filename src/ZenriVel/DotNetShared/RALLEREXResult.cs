namespace ZenriVel.DotNetShared;

/// <summary>
/// Collects the errors of an operation that goes on after a failure (e.g. writing an SD card).
/// </summary>
public class RALLEREXResult
{
    private readonly List<string> _errors = new();
    private readonly object _lock = new();

    /// <summary>True while no error was added.</summary>
    public bool Success
    {
        get
        {
            lock (_lock)
                return _errors.Count == 0;
        }
    }

    /// <summary>The errors in the order they were added.</summary>
    public IEnumerable<string> ErrorArray
    {
        get
        {
            lock (_lock)
                return _errors.ToArray();
        }
    }

    public void AddError(string message)
    {
        ArgumentException.ThrowIfNullOrEmpty(message);
        lock (_lock)
            _errors.Add(message);
    }
}
