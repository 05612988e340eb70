/// <summary>
/// Holds two shared read-only tables: an entry array and a separator character array.
/// </summary>
internal static class ParsingTables
{
    public static readonly npj[] Entries;

    internal static readonly char[] Separators;
}
