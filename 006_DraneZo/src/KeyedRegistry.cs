/*
 * Stores entries by integer id and also records which ids belong to each group id. Lookups by id
 * can optionally fall back between a code and its variant or base code. The public getters then
 * fall back to a default entry: the explicit fallback if set, otherwise the entry found for key
 * 32, otherwise an InvalidOperationException.
 */
using System.Collections.Generic;

internal sealed class KeyedRegistry : IRecordList
{
    private readonly IDictionary<int, IDimensions2> entries = new Dictionary<int, IDimensions2>();

    private IDimensions2 fallback;
    private bool resolveVariants;
    private IDictionary<int, IList<int>> groupIndexes;

    public KeyedRegistry(bool resolveVariants)
    {
        this.resolveVariants = resolveVariants;
        groupIndexes = new Dictionary<int, IList<int>>();
    }

    [System.Runtime.CompilerServices.IndexerName("Items")]
    public IDimensions2 this[int charPos]
    {
        get
        {
            if (entries.ContainsKey(charPos))
            {
                return entries[charPos];
            }

            // Only one mapping step is tried: a variant code looks up its base code and any other
            // code looks up its variant code, and neither result is mapped again.
            if (resolveVariants)
            {
                if (FontNameHelper.IsVariant(charPos))
                {
                    if (!entries.ContainsKey(FontNameHelper.GetBaseCode(charPos)))
                    {
                        return null;
                    }

                    return entries[FontNameHelper.GetBaseCode(charPos)];
                }

                if (!entries.ContainsKey(FontNameHelper.GetVariantCode(charPos)))
                {
                    return null;
                }

                return entries[FontNameHelper.GetVariantCode(charPos)];
            }

            return null;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetCount()
    {
        return entries.Count;
    }

    public void Register(Margins2 entry)
    {
        // Registering an existing id replaces its entry, and the id is added to its group list
        // only once, so repeated registration never duplicates it.
        if (entries.ContainsKey(entry.GetId()))
        {
            entries[entry.GetId()] = entry;
        }
        else
        {
            entries.Add(entry.GetId(), entry);
        }

        if (groupIndexes.ContainsKey(entry.GetGroupId()))
        {
            if (!groupIndexes[entry.GetGroupId()].Contains(entry.GetId()))
            {
                groupIndexes[entry.GetGroupId()].Add(entry.GetId());
            }
        }
        else
        {
            groupIndexes.Add(entry.GetGroupId(), new List<int>() { entry.GetId() });
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IDimensions2 GetFirst()
    {
        return fallback;
    }

    internal void SetFallback(IDimensions2 value)
    {
        fallback = value;
    }

    public IDimensions2 GetAt(int a)
    {
        return this[a] ?? GetDefault();
    }

    public IDimensions2 GetPrevious(int a)
    {
        // Returns the first entry, in the dictionary's enumeration order, whose group id equals
        // the argument; every stored value is a Margins2 because Register is the only place
        // entries are added.
        foreach (Margins2 entry in entries.Values)
        {
            var possible = entry;
            if (possible.GetGroupId() == a)
            {
                var returned = possible;
                return returned;
            }
        }

        return GetDefault();
    }

    public IList<int> GetIndexes(int a)
    {
        // The stored list itself is returned, so changes made through it alter this registry's
        // group index. An unknown group yields a new one-item list holding the default entry's id.
        if (groupIndexes.ContainsKey(a))
        {
            return groupIndexes[a];
        }

        return new List<int>() { GetDefault().GetId() };
    }

    public void MergeFrom(KeyedRegistry other)
    {
        foreach (var key in other.entries.Keys)
        {
            // Entries already present here win; each missing key is copied through Register so the
            // group index is updated as well.
            if (entries.ContainsKey(key))
            {
                continue;
            }

            var candidate = other[key];
            if (candidate == null)
            {
                continue;
            }

            Register((Margins2)candidate);
        }
    }

    private IDimensions2 GetDefault()
    {
        IDimensions2 a = fallback;
        if (a != null)
        {
            IDimensions2 result = a;
            return result;
        }

        a = this[32];
        if (a != null)
        {
            IDimensions2 result = a;
            return result;
        }

        throw new System.InvalidOperationException(StringDecoder2.GetString(1580364708));
    }
}
