namespace ZenriVel.Preview;

/// <summary>
/// A preview layout: a named set of props.
/// </summary>
public sealed class PreviewClass
{
    public PreviewClass(string id, string name)
    {
        Id = id;
        Name = name;
    }

    /// <summary>Stable id of the preview.</summary>
    public string Id { get; }

    public string Name { get; }

    /// <summary>The props of the preview, in layout order.</summary>
    public List<PropClass> Props { get; } = new();

    public override string ToString() => Name;
}
