/// <summary>
/// Maps a Phase, by its integer value, to a label and to two parallel integer tables; index 0 has a
/// null label, and values outside 0 to 5 throw.
/// </summary>
internal sealed class LookupTables
{
    public static string GetLabel(Phase phase)
    {
        return labels[(int)phase];
    }

    public static int GetValue(Phase phase)
    {
        return values[(int)phase];
    }

    public static int GetValue(Phase phase, bool useCode)
    {
        // The two tables differ only at index 4, where values gives 2 and codes gives 1.
        return useCode ? codes[(int)phase] : values[(int)phase];
    }

    public static int GetCode(Phase phase)
    {
        return codes[(int)phase];
    }

    private static string[] labels = new[]
    {
        null, "Dash", "Solid", "Underline", "Beveled", "Inset"
    };

    private static int[] values = new[]
    {
        0,
        3,
        0,
        1,
        2,
        2
    };

    private static int[] codes = new[]
    {
        0,
        3,
        0,
        1,
        1,
        2
    };
}
