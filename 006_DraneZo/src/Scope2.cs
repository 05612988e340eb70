/*
 * Named record built from a long and a string passed to BaseRecord, owning a dictionary of
 * ScopeEntry values by name and a current entry that starts null.
 */
using System.Collections.Generic;


internal sealed class Scope2 : BaseRecord
{
    private readonly Dictionary<string, ScopeEntry> entries;

    private ScopeEntry current;

    internal Scope2(long a, string b) : base(a, b)
    {
        SetCurrent(null);
        entries = new Dictionary<string, ScopeEntry>();
    }

    internal ScopeEntry GetCurrent() => current;

    private void SetCurrent(ScopeEntry a) => current = a;

    [System.Runtime.CompilerServices.IndexerName("Entry")]
    internal ScopeEntry this[string a] => !entries.ContainsKey(a) ? null : entries[a];

    public Dictionary<string, ScopeEntry> GetEntries() => entries;
}
