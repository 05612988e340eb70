internal sealed class ArrayLookup
{
    /// <summary>
    /// Indexed by the enum value, so every mode must have an entry.
    /// </summary>
    private static int[] values;

    public static int Lookup(ColorMode3 mode)
    {
        return values[(int)mode];
    }
}
