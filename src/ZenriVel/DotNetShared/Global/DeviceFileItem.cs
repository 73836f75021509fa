using System.Text;

namespace ZenriVel.DotNetShared.Global;

/// <summary>
/// One row of the device data file: a kind of lighting controller and how it shows in a scan.
/// </summary>
public sealed class DeviceFileItem
{
    public DeviceFileItem(string type, string description, string ports)
    {
        Type = type;
        Description = description;
        Ports = ports;
    }

    /// <summary>The unit type code the controller reports, as decimal text.</summary>
    public string Type { get; }

    /// <summary>Device name, optionally followed by a separator and a details template.</summary>
    public string Description { get; }

    /// <summary>Number of consecutive unit ids the device uses, as text.</summary>
    public string Ports { get; }

    /// <summary>
    /// Reads a CSV row "Type,Description,Ports,..."; fields may be quoted ("a, b"), and further
    /// fields are ignored. Returns null for a row with fewer than three fields or no type.
    /// </summary>
    public static DeviceFileItem? FromCsv(string line)
    {
        if (string.IsNullOrWhiteSpace(line))
            return null;

        var fields = SplitCsv(line);
        if (fields.Count < 3 || fields[0].Length == 0)
            return null;

        return new DeviceFileItem(fields[0], fields[1], fields[2]);
    }

    private static List<string> SplitCsv(string line)
    {
        var fields = new List<string>();
        var current = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c == '"')
                {
                    // A doubled quote inside a quoted field stands for one quote.
                    if (i + 1 < line.Length && line[i + 1] == '"')
                    {
                        current.Append('"');
                        i++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else
                {
                    current.Append(c);
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                fields.Add(current.ToString().Trim());
                current.Clear();
            }
            else
            {
                current.Append(c);
            }
        }

        fields.Add(current.ToString().Trim());
        return fields;
    }
}
