/*
 * Wraps a string-keyed Dictionary as a mutable parameter set. Every interface member forwards to
 * the inner dictionary, so adding a duplicate key throws and reading an absent key throws
 * KeyNotFoundException. The typed setters write booleans or a string list under fixed keys through
 * the indexer, so they overwrite any earlier value instead of throwing.
 */
using System.Collections;
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[PriorityAttribute(PriorityLevel.High)]
internal sealed class ParameterDictionary : IDictionary<string, object>, ICollection<KeyValuePair<string, object>>, IEnumerable<KeyValuePair<string, object>>, IEnumerable
{
    /// <summary>
    /// Holds every entry. Keys and Values are live views of it rather than copies.
    /// </summary>
    private readonly Dictionary<string, object> entries;

    public ParameterDictionary()
    {
        this.entries = new Dictionary<string, object>();
    }

    internal ParameterDictionary(IDictionary<string, object> data)
    {
        // Copies the source entries, so later changes to `data` are not seen here.
        this.entries = new Dictionary<string, object>(data);
        if (data.ContainsKey(StringTable5.Lookup(-844929115)))
        {
            List<string> list = new List<string>();
            // The value under this key must be an IEnumerable<object>, or the cast throws. Each
            // item is turned into text with ToString, so a null item throws. The stored value then
            // becomes a List<string>.
            foreach (object item in (IEnumerable<object>)data[StringTable5.Lookup(-844929115)])
            {
                list.Add(item.ToString());
            }
            this[StringTable5.Lookup(-844929115)] = list;
        }
    }

    public void SetFirstFlag(bool value)
    {
        this[StringTable5.Lookup(-845001872)] = value;
    }

    public void SetSecondFlag(bool value)
    {
        this[StringTable5.Lookup(-845011183)] = value;
    }

    public void SetThirdFlag(bool value)
    {
        this[StringTable5.Lookup(-845001984)] = value;
    }

    public void SetFourthFlag(bool value)
    {
        this[StringTable5.Lookup(-844929089)] = value;
    }

    public void SetFifthFlag(bool value)
    {
        this[StringTable5.Lookup(-844931007)] = value;
    }

    public void SetSixthFlag(bool value)
    {
        this[StringTable5.Lookup(-844930983)] = value;
    }

    public void SetStringList(IList<string> value)
    {
        this[StringTable5.Lookup(-844929115)] = value;
    }

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
    {
        // The Dictionary enumerator is boxed to the interface type, and it stops working after the
        // dictionary changes.
        return (IEnumerator<KeyValuePair<string, object>>)this.entries.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    public void Add(KeyValuePair<string, object> item)
    {
        this.entries.Add(item.Key, item.Value);
    }

    public void Clear()
    {
        this.entries.Clear();
    }

    public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
    {
        ((ICollection<KeyValuePair<string, object>>)this.entries).CopyTo(array, arrayIndex);
    }

    public bool Contains(KeyValuePair<string, object> item)
    {
        // Matches both key and value, using the default equality for the object value.
        return ((ICollection<KeyValuePair<string, object>>)this.entries).Contains(item);
    }

    public bool Remove(KeyValuePair<string, object> item)
    {
        return ((ICollection<KeyValuePair<string, object>>)this.entries).Remove(item);
    }

    public int Count
    {
        get
        {
            return this.entries.Count;
        }
    }

    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    public bool ContainsKey(string key)
    {
        return this.entries.ContainsKey(key);
    }

    public void Add(string key, object value)
    {
        this.entries.Add(key, value);
    }

    public bool Remove(string key)
    {
        return this.entries.Remove(key);
    }

    public bool TryGetValue(string key, out object value)
    {
        return this.entries.TryGetValue(key, out value);
    }

    public object this[string key]
    {
        get
        {
            return this.entries[key];
        }
        set
        {
            // The setter adds or replaces the entry, unlike Add, which throws on an existing key.
            this.entries[key] = value;
        }
    }

    public ICollection<string> Keys
    {
        get
        {
            return this.entries.Keys;
        }
    }

    public ICollection<object> Values
    {
        get
        {
            return this.entries.Values;
        }
    }
}
