/*
 * Stores named values in two parallel lists, so the key at index i belongs to the value at index i
 * and the order of insertion is kept. Every lookup is a linear IndexOf over the keys and finds the
 * first match. Set only appends, so writing an existing key adds a second entry rather than
 * replacing the first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

// ReSharper disable All

/// <summary>
/// Ordered storage of values indexed by name
/// </summary>
internal sealed class OrderedDictionary : INamedCollection2, IEnumerable<KeyValuePair<string, ConfigurableBase>>
{
    #region Instance Fields

    /// <summary>
    /// Holds keys
    /// </summary>
    private IList<string> keys;

    /// <summary>
    /// Holds values
    /// </summary>
    private IList<ConfigurableBase> values;

    #endregion  Instance Fields

    #region Object Members

    public OrderedDictionary()
    {
        keys = new List<string>(5);
        values = new List<ConfigurableBase>(5);
    }
    #endregion

    #region Public Methdos

    public ConfigurableBase Set(string key, ConfigurableBase data)
    {
        lock (keys)
        {
            keys.Add(key);
            values.Add(data);
        }

        return data;
    }

    public void Remove(string key)
    {
        // A missing key gives -1, and RemoveAt(-1) throws ArgumentOutOfRangeException.
        int ind = keys.IndexOf(key);
        keys.RemoveAt(ind);
        values.RemoveAt(ind);
    }

    public ConfigurableBase Get(string name)
    {
        // A missing key gives -1, so the indexer throws; TryGet is the form that reports absence.
        int ind = keys.IndexOf(name);
        return values[ind];
    }

    public bool TryGet(string key, out ConfigurableBase value)
    {
        int pos = keys.IndexOf(key);
        if (pos < 0)
        {
            value = null;
            return false;
        }

        value = values[pos];
        return true;
    }
    #endregion
    #region Enumeration

    [SpecialName]
    public int GetCount()
    {
        return keys.Count;
    }

    [SpecialName]
    public IEnumerable<ConfigurableBase> GetValues()
    {
        // The live values list is returned, so later Set or Remove calls show through it.
        return values;
    }

    public IEnumerator<KeyValuePair<string, ConfigurableBase>> GetEnumerator()
    {
        // Pairs are copied into a new list first, so changes made during enumeration do not
        // disturb it.
        var tmpres = new List<KeyValuePair<string, ConfigurableBase>>();
        for (int i = 0; i < keys.Count; i++)
        {
            tmpres.Add(new KeyValuePair<string, ConfigurableBase>(keys[i], values[i]));
        }

        return tmpres.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    #endregion
}
