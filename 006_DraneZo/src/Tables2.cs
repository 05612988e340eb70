/// <summary>
/// Static table of short widths; readonly fixes the array reference, not its contents.
/// </summary>
internal static class Tables2
{
    public static readonly short[] Widths;
}
