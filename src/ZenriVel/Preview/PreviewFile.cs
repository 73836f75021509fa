using System.Text.Json;

namespace ZenriVel.Preview;

/// <summary>
/// A preview file in the data folder's Previews folder (one preview a file, System.Text.Json):
/// <c>{ "Name": "Yard", "Props": [ { "Name": "Arch", "Network": 1, "Unit": 1, "StartChannel": 1,
/// "ChannelCount": 16, "Rgb": false } ] }</c>. The preview's id is the file name without its extension.
/// </summary>
public sealed class PreviewFile
{
    /// <summary>Extension of preview files.</summary>
    public const string Extension = ".json";

    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };

    public string Name { get; set; } = string.Empty;

    public List<PreviewFileProp> Props { get; set; } = new();

    /// <summary>Reads a preview file; throws <see cref="InvalidDataException"/> when it is not one.</summary>
    public static PreviewClass Load(string path)
    {
        PreviewFile? file;
        try
        {
            file = JsonSerializer.Deserialize<PreviewFile>(File.ReadAllText(path), JsonOptions);
        }
        catch (JsonException e)
        {
            throw new InvalidDataException(e.Message, e);
        }
        if (file is null)
            throw new InvalidDataException("The file holds no preview.");
        var id = Path.GetFileNameWithoutExtension(path);
        var preview = new PreviewClass(id, string.IsNullOrWhiteSpace(file.Name) ? id : file.Name);
        foreach (var p in file.Props)
        {
            if (p.ChannelCount < 1 || p.StartChannel < 1 || p.Unit < 0)
                throw new InvalidDataException($"The prop '{p.Name}' has no channels.");
            preview.Props.Add(new PropClass(p.Name, new PropChannelInfo(p.Network, p.Unit, p.StartChannel), p.ChannelCount, p.Rgb));
        }
        return preview;
    }
}

/// <summary>A prop of a preview file: where its channels are, how many, and whether it is RGB pixels.</summary>
public sealed class PreviewFileProp
{
    public string Name { get; set; } = string.Empty;

    /// <summary>Network number, as the outputs address it.</summary>
    public int Network { get; set; }

    public int Unit { get; set; }

    /// <summary>First channel, from 1.</summary>
    public int StartChannel { get; set; }

    public int ChannelCount { get; set; }

    /// <summary>True for RGB pixels (three channels a pixel, red first).</summary>
    public bool Rgb { get; set; }
}
