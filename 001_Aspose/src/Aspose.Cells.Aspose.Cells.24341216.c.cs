/// <summary>
/// Holds one shared static object identifier, created once from a string-table entry.
/// </summary>
internal sealed class SharedKeyHolder
{
    public static readonly ObjectIdentifier SharedKey = new ObjectIdentifier(StringTable.GetString(-301743433));
}
