/// <summary>
/// Static holder of an entry table and an integer offset table.
/// </summary>
internal static class LookupTables2
{
    public static readonly owg[] Entries;
    internal static readonly int[] Offsets;
}
