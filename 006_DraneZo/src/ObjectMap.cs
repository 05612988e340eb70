/*
 * Wraps a dictionary from StyleKey to arbitrary objects. Lookups yield null for a missing key
 * instead of throwing, and storing overwrites any existing entry.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

#nullable disable

internal sealed class ObjectMap
{
    private Dictionary<StyleKey, object> entries = new Dictionary<StyleKey, object>();

    public void Store(StyleKey key, object value)
    {
        entries[key] = value;
    }

    public bool ContainsKey(StyleKey key)
    {
        return entries.ContainsKey(key);
    }

    [IndexerName("Entry")]
    public object this[StyleKey key]
    {
        get
        {
            // TryGetValue leaves value at null when the key is absent, so a stored null and a
            // missing key look alike. Use ContainsKey to tell them apart.
            object value;
            entries.TryGetValue(key, out value);
            return value;
        }
        set
        {
            entries[key] = value;
        }
    }

    public object Get(StyleKey key)
    {
        return this[key];
    }

    public int GetCount()
    {
        return entries.Count;
    }

    public void Remove(StyleKey key)
    {
        if (ContainsKey(key))
        {
            entries.Remove(key);
        }
    }

    /// <summary>
    /// Entries appear in the dictionary's enumeration order. For example, a key a holding 1 and a
    /// key b holding null give "a=1 b=", and an empty map gives the empty string.
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        foreach (KeyValuePair<StyleKey, object> item in entries)
        {
            // A null value is written as empty text. Entries are joined with single spaces, and the
            // trailing space is trimmed.
            builder.Append(item.Key.ToString()).Append('=').Append(item.Value?.ToString())
                .Append(' ');
        }
        return builder.ToString().TrimEnd(' ');
    }

    /// <summary>
    /// Drops the dictionary as well as its contents, so this must be the last call made on the
    /// instance.
    /// </summary>
    internal void Clear()
    {
        if (entries != null)
        {
            entries.Clear();
        }
        entries = null;
    }
}
