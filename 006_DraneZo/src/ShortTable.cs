/// <summary>
/// Holds one static readonly short array named Values.
/// </summary>
internal static class ShortTable
{
    public static readonly short[] Values;
}
