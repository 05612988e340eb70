/// <summary>
/// Returns entries of two static arrays, names and values, indexed by an Address cast to int.
/// </summary>
internal sealed class LookupTables5
{
    private static string[] names;
    private static int[] values;

    public static int GetValue(Address address)
    {
        return values[(int)address];
    }

    public static string GetName(Address address)
    {
        return names[(int)address];
    }
}
