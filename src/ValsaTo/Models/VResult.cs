namespace ValsaTo.Models;

/// <summary>
/// How serious a verification finding is.
/// </summary>
public enum ResultSeverity
{
    /// <summary>A note; nothing needs to change.</summary>
    Information,

    /// <summary>Something that may not play as intended.</summary>
    Warning,

    /// <summary>Something that will not play.</summary>
    Error,
}

/// <summary>
/// One finding of a verification run.
/// </summary>
public sealed class VResult
{
    /// <summary>Creates a finding.</summary>
    /// <param name="severity">How serious it is.</param>
    /// <param name="category">Where it was found, for example "Musical playlist".</param>
    /// <param name="message">What was found.</param>
    /// <param name="filepath">The file concerned, if any.</param>
    public VResult(ResultSeverity severity, string category, string message, string? filepath = null)
    {
        Severity = severity;
        Category = category;
        Message = message;
        Filepath = filepath;
    }

    /// <summary>Gets how serious the finding is.</summary>
    public ResultSeverity Severity { get; }

    /// <summary>Gets where the finding was made, for example "Musical playlist".</summary>
    public string Category { get; }

    /// <summary>Gets the text of the finding.</summary>
    public string Message { get; }

    /// <summary>Gets the file concerned, or null.</summary>
    public string? Filepath { get; }

    /// <inheritdoc />
    public override string ToString() => $"{Severity}: {Category}: {Message}";
}
