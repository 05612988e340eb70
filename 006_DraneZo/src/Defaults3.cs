/// <summary>
/// Exposes one public static integer, initially 14; it is not readonly, so any code may reassign it
/// for every reader.
/// </summary>
internal static class Defaults3
{
    public static int HEADING_LEVEL_WIDTH = 14;
}
