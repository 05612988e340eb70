/// <summary>
/// Holds one shared, writable static setting, MaxDepth, which starts at 14.
/// </summary>
internal static class Defaults2
{
    public static int MaxDepth = 14;
}
