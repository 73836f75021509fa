using System.Runtime.CompilerServices;

// The tests reach the internal helpers (the file-dialog helpers).
[assembly: InternalsVisibleTo("ZenriVel.Tray.Tests")]
