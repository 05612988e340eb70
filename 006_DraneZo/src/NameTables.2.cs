/// <summary>
/// Static pair of read-only dictionaries, one mapping names to entries and the other mapping
/// entries back to names.
/// </summary>
internal static class NameTables
{
    private static readonly System.Collections.Generic.IDictionary<string, NameEntry> ByName;
    private static readonly System.Collections.Generic.IDictionary<NameEntry, string> ByEntry;
}
