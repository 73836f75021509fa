using System.Net;

namespace ZenriVel.Tray.ControllerSetup;

/// <summary>
/// What a network scan found, or why it failed.
/// </summary>
public sealed class NetworkScanResult
{
    /// <summary>Why the scan failed; null or empty when it ran.</summary>
    public string? ErrorMessage { get; set; }

    /// <summary>The controllers found, in the order they answered.</summary>
    public List<ScanResultItem> Items { get; } = new();

    /// <summary>The controllers found, ordered by address.</summary>
    public IEnumerable<ScanResultItem> SortedItems => Items.OrderBy(i => i.IPAddress, AddressComparer.Instance);

    private sealed class AddressComparer : IComparer<IPAddress>
    {
        public static readonly AddressComparer Instance = new();

        public int Compare(IPAddress? x, IPAddress? y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            var a = x.GetAddressBytes();
            var b = y.GetAddressBytes();
            // IPv4 (4 bytes) sorts before IPv6 (16 bytes).
            if (a.Length != b.Length) return a.Length.CompareTo(b.Length);
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i]) return a[i].CompareTo(b[i]);
            }
            return 0;
        }
    }
}
