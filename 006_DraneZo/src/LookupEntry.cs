/*
 * Holds id–name pairs in a shared static list that can be enumerated or indexed.
 */
using System.Collections.Generic;

internal sealed class LookupEntry
{
    private static readonly List<LookupEntry> entries = new List<LookupEntry>();
    private readonly int id;
    private readonly string name;

    internal LookupEntry(int value, string name)
    {
        id = value;
        this.name = name;
    }

    internal int GetId() => id;
    internal string GetName() => name;
    /// <summary>
    /// Indexes the list by position rather than by id; an out-of-range index throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static string GetNameById(int v) => entries[v].name;
    internal static IEnumerator<LookupEntry> EnumerateEntries() => entries.GetEnumerator();
}
