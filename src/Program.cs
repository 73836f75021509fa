namespace ZenriVel.Tray;

/// <summary>The program's start (written with the start issue).</summary>
public static class Program
{
    public static int Main() => 0;
}
