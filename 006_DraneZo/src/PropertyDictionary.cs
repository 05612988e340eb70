/*
 * Wraps an XmlSectionDictionary as an IDictionary of SettingValue and forwards most members
 * directly to it. The string Add, AddObject and the indexer setter first make sure a fixed default
 * entry exists through AddIfMissing. The array and sub-dictionary helpers read the key's current
 * SettingValue, build a new array with the change, and store a new SettingValue back under the
 * same key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class PropertyDictionary : IDictionary<string, SettingValue>
{
    /// <summary>
    /// The backing store. The constructor that takes a source keeps the caller's instance, and
    /// GetInnerStore hands that same instance out.
    /// </summary>
    private XmlSectionDictionary store;

    internal PropertyDictionary(Stream stream)
    {
        store = new XmlSectionDictionary(stream);
    }

    internal PropertyDictionary(XmlSectionDictionary source)
    {
        store = source;
    }

    internal PropertyDictionary()
    {
        store = new XmlSectionDictionary();
    }

    public void AddIfMissing(string key, string value)
    {
        // A key counts as present when GetValue returns non-null, and an existing value is never
        // overwritten.
        if (store.GetValue(key) != null)
        {
            return;
        }

        store.SetValue(key, value);
    }

    public void AddIfMissing(string key, string value, string extra)
    {
        if (store.GetValue(key) != null)
        {
            return;
        }

        store.SetValue(key, value, extra);
    }

    public string FindValue(string key)
    {
        return store.GetValue(key);
    }

    public string FindRawValue(string key)
    {
        return store.GetStringValue(key);
    }

    public void Add(string key, SettingValue value)
    {
        // Adds the default entry before the write. Because AddIfMissing skips keys that are
        // already present, the entry is created at most once.
        AddIfMissing(StringTable5.Lookup(-844942692), StringTable5.Lookup(-844224599));
        store.Add(key, value);
    }

    public void AddObject(string key, object value)
    {
        AddIfMissing(StringTable5.Lookup(-844942692), StringTable5.Lookup(-844224599));
        store.AddObject(key, value);
    }

    public void Clear()
    {
        store.Clear();
    }

    public bool HasEntry(string key)
    {
        return store.ContainsSection(key);
    }

    public IEnumerator<KeyValuePair<string, SettingValue>> GetEnumerator()
    {
        return store.GetEnumerator();
    }

    public bool IsEmptyStore()
    {
        return store.IsFixedSize();
    }

    public bool IsReadOnly => store.IsReadOnly;

    public System.Collections.Generic.ICollection<string> Keys => store.Keys;

    public bool Remove(string key)
    {
        return store.Remove(key);
    }

    public System.Collections.Generic.ICollection<SettingValue> Values => store.Values;

    public SettingValue this[string key]
    {
        get { return store[key]; }
        set
        {
            AddIfMissing(StringTable5.Lookup(-844942692), StringTable5.Lookup(-844224599));
            store[key] = value;
        }
    }

    public void CopyTo(System.Collections.Generic.KeyValuePair<string, SettingValue>[] array, int arrayIndex)
    {
        store.CopyTo(array, arrayIndex);
    }

    public int Count => store.Count;

    public bool HasChanges()
    {
        return store.IsSynchronized();
    }

    public object GetTag()
    {
        return store.SyncRoot();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return store.GetEnumerator();
    }

    internal XmlSectionDictionary GetInnerStore()
    {
        return store;
    }

    public System.Xml.XmlNamespaceManager GetNamespaceManager()
    {
        return LoadNamespaceManager();
    }

    private System.Xml.XmlNamespaceManager LoadNamespaceManager()
    {
        return store.GetNamespaceManager();
    }

    public bool ContainsKey(string key)
    {
        return store.ContainsKey(key);
    }

    public bool TryGetValue(string key, out SettingValue value)
    {
        return store.TryGetValue(key, out value);
    }

    public void Add(System.Collections.Generic.KeyValuePair<string, SettingValue> item)
    {
        // Unlike the string overload and the indexer setter, this overload adds no default entry
        // first.
        store.Add(item);
    }

    public void AppendValue(string key, SettingValue value)
    {
        SettingValue current = store[key];
        // A null current value raises an exception whose message includes the key.
        if (current == null)
        {
            throw new System.Exception(StringTable5.Lookup(-844226244) + key + StringTable5.Lookup(-844226093));
        }

        // A value that is not an array is replaced outright rather than turned into an array.
        if (!current.IsArray())
        {
            store[key] = value;
        }
        else
        {
            SettingValue[] items = current.GetArray();
            // Passing the array length as the index puts the new value last.
            InsertIntoArray(items, key, items.Length, value);
        }
    }

    public void InsertValue(string key, int index, SettingValue value)
    {
        SettingValue current = store[key];
        if (current == null)
        {
            throw new System.Exception(StringTable5.Lookup(-844226244) + key + StringTable5.Lookup(-844226093));
        }

        if (!current.IsArray())
        {
            store[key] = value;
        }
        else
        {
            SettingValue[] items = current.GetArray();
            InsertIntoArray(items, key, index, value);
        }
    }

    public void SetValueAt(string key, int index, SettingValue value)
    {
        SettingValue current = store[key];
        if (current == null)
        {
            throw new System.Exception(StringTable5.Lookup(-844226244) + key + StringTable5.Lookup(-844226093));
        }

        if (!current.IsArray())
        {
            store[key] = value;
        }
        else
        {
            SettingValue[] items = current.GetArray();
            // The index is clamped to the range 0 to Length-1, so index 7 on a three-item array
            // writes slot 2. For an empty array the index becomes -1 and the write throws
            // IndexOutOfRangeException.
            if (index < 0)
            {
                index = 0;
            }

            if (index >= items.Length)
            {
                index = items.Length - 1;
            }

            items[index] = value;
            SettingValue updated = new SettingValue(items);
            store[key] = updated;
        }
    }

    private void InsertIntoArray(SettingValue[] items, string key, int index, SettingValue value)
    {
        // The result is one slot longer than items. The index is clamped to the range 0 to
        // items.Length, so an index past the end appends the value.
        SettingValue[] result = new SettingValue[items.Length + 1];
        if (index < 0)
        {
            index = 0;
        }

        if (index > items.Length)
        {
            index = items.Length;
        }

        int position = 0;

        for (position = 0; position < index; position++)
        {
            result[position] = items[position];
        }

        result[index] = value;

        // Both branches shift the tail right by one. With [a,b,c] and index 2, the result is
        // [a,b,v,c]. With index 1, the loop gives [a,v,b,c], and with index 3 the loop runs zero
        // times, giving [a,b,c,v].
        if (index + 1 == items.Length)
        {
            result[index + 1] = items[items.Length - 1];
        }
        else
        {
            for (position = index + 1; position < result.Length; position++)
            {
                result[position] = items[position - 1];
            }
        }

        SettingValue updated = new SettingValue(result);
        store[key] = updated;
    }

    public void AddSubEntry(string key, string subKey, SettingValue value)
    {
        SettingValue current = store[key];

        if (current == null)
        {
            throw new System.Exception(StringTable5.Lookup(-844226244) + key + StringTable5.Lookup(-844226059));
        }

        // Only dictionary values accept sub-entries, and any other kind throws.
        if (!current.IsDictionary())
        {
            throw new System.Exception(StringTable5.Lookup(-844226154) + key + StringTable5.Lookup(-844226130));
        }

        var pairs = current.GetDictionaryPairs();
        // The new pair always goes at the end without checking for an existing subKey, so adding
        // the same subKey twice leaves two pairs.
        var extended = new System.Collections.Generic.KeyValuePair<string, SettingValue>[pairs.Length + 1];
        System.Array.Copy(pairs, extended, pairs.Length);
        extended[extended.Length - 1] = new System.Collections.Generic.KeyValuePair<string, SettingValue>(subKey, value);
        store[key] = new SettingValue(extended);
    }

    public void SetSubEntry(string key, string subKey, SettingValue value)
    {
        SettingValue current = store[key];

        if (current == null)
        {
            throw new System.Exception(StringTable5.Lookup(-844226244) + key + StringTable5.Lookup(-844226059));
        }

        if (!current.IsDictionary())
        {
            throw new System.Exception(StringTable5.Lookup(-844226154) + key + StringTable5.Lookup(-844226130));
        }

        var pairs = current.GetDictionaryPairs();
        int index = 0;

        // Linear search with ordinal Equals. The index stops at the first match, or ends equal to
        // pairs.Length when there is none.
        foreach (var pair in pairs)
        {
            if (pair.Key.Equals(subKey))
            {
                break;
            }

            index++;
        }

        if ((index == pairs.Length) || (!pairs[index].Key.Equals(subKey)))
        {
            // A missing subKey is appended through AddSubEntry, which reads the store again.
            AddSubEntry(key, subKey, value);
        }
        else
        {
            // Replaces the pair at its original position, keeping the order of the other pairs,
            // and stores a new SettingValue built from the array.
            pairs[index] = new System.Collections.Generic.KeyValuePair<string, SettingValue>(subKey, value);
            store[key] = new SettingValue(pairs);
        }
    }

    public bool Contains(System.Collections.Generic.KeyValuePair<string, SettingValue> item)
    {
        return store.Contains(item);
    }

    public bool Remove(System.Collections.Generic.KeyValuePair<string, SettingValue> item)
    {
        return store.Remove(item);
    }
}
