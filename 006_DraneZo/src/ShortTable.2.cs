/// <summary>
/// Static holder of one shared short array; the reference is read-only but its elements are not.
/// </summary>
internal static class ShortTable
{
    public static readonly short[] Values;
}
