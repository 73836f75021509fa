using System.Text.Json;

namespace ZenriVel.PlayerLib;

/// <summary>
/// A named cue list as stored in a cue file (System.Text.Json).
/// </summary>
public sealed class CueShow
{
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };

    private List<Cue> _cues = new();

    public string Name { get; set; } = string.Empty;

    public IReadOnlyList<Cue> Cues
    {
        get => _cues;
        init => _cues = value?.ToList() ?? new List<Cue>();
    }

    /// <summary>New empty cue list.</summary>
    public static CueShow Create(string name) => new() { Name = name };

    /// <summary>Reads a cue file; throws when it is missing or not a cue file.</summary>
    public static CueShow Load(string path)
    {
        var text = File.ReadAllText(path);
        var show = JsonSerializer.Deserialize<CueShow>(text, JsonOptions)
                   ?? throw new InvalidDataException($"'{path}' holds no cue list.");
        if (show.Cues.Any(c => c is null))
        {
            throw new InvalidDataException($"'{path}' holds an empty cue.");
        }

        return show;
    }

    /// <summary>Replaces the cues by copies of these, in this order.</summary>
    public void ReplaceAllCues(IEnumerable<Cue> cues)
    {
        _cues = cues.Select(c => new Cue(c)).ToList();
    }

    /// <summary>Writes the cue file.</summary>
    public void Save(string path)
    {
        File.WriteAllText(path, JsonSerializer.Serialize(this, JsonOptions));
    }
}
