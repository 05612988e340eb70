/// <summary>
/// Keeps NamedItem6 entries by string name; the indexer reads them, and GetItems hands out the same
/// dictionary, so changes made through it show in lookups.
/// </summary>
internal sealed class NamedItemRegistry : RecordBase
{
#pragma warning disable IDE0090
    private readonly System.Collections.Generic.Dictionary<string, NamedItem6> items;
#pragma warning restore IDE0090
    protected internal NamedItemRegistry(long a)
        : base(a)
    {
        items = new System.Collections.Generic.Dictionary<string, NamedItem6>();
    }
    [System.Runtime.CompilerServices.IndexerName("ItemByName")]
#pragma warning disable IDE0090
    internal NamedItem6 this[string a]
#pragma warning restore IDE0090
    {
        get
        {
            // A missing name gives null instead of a KeyNotFoundException; a null name makes
            // ContainsKey throw.
            if (items.ContainsKey(a))
            {
                return items[a];
            }

            return null;
        }
    }
    public System.Collections.Generic.Dictionary<string, NamedItem6> GetItems()
    {
        return items;
    }
}
