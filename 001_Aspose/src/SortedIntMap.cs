using System;

/// <summary>
/// A simple sorted map class that only accepts ints as keys.
/// </summary>
internal sealed class SortedIntMap
{
    // the sorted keys and their values.
    private int[] keys;
    private object[] values;

    // number of Entries in the Map
    private int count = 0;

    /// <summary>
    /// creates a map with the default capacity.
    /// </summary>
    public SortedIntMap()
    {
        this.keys = new int[16];
        this.values = new Object[16];
    }

    /// <summary>
    /// creates a map with initial capacity.
    /// </summary>
    /// <param name="capacity">
    /// A <see cref="System.Int32"/>
    /// </param>
    public SortedIntMap(int capacity)
    {
        if (capacity < 0) throw new System.ArgumentOutOfRangeException(StringTable.xjd(-301285549));
        this.keys = new int[capacity];
        this.values = new object[capacity];
    }

    /// <summary>
    /// inserts an entry with the given key. If the key is already present, an exception is thrown.
    /// </summary>
    /// <param name="key">
    /// key of the key-value pair
    /// </param>
    /// <param name="value">
    /// The Value of the key-value pair.
    /// </param>
    public void Add(int key, object value)
    {
        // The search returns the index of a match, or the bitwise complement of the insertion
        // point when absent.
        int index = EndianHelper.ttu(keys, 0, count, key);
        if (index >= 0) throw new System.ArgumentException(StringTable.xjd(-301285560));
        // Complementing the negative result gives the slot that keeps keys sorted.
        InsertAt(~index, key, value);
    }

    /// <summary>
    /// Returns the capacity of the map, i.e. the size of the backing array.
    /// </summary>
    /// <returns>
    /// A <see cref="System.Int32"/>
    /// </returns>
    public int GetCapacity()
    {
        return ((keys.Length));
    }

    /// <summary>
    /// Sets the capacity of the map. Capacity cannot be smaller than the size of the map.
    /// In that case an exception is thrown.
    /// </summary>
    /// <param name="capacity">
    /// A <see cref="System.Int32"/>
    /// </param>
    public void SetCapacity(int capacity)
    {
        if (capacity != keys.Length)
        {
            // Shrinking below the entry count is refused so no entry is lost.
            if (capacity < count) throw new System.ArgumentOutOfRangeException(StringTable.xjd(-301286216));

            // A zero capacity is replaced by a fresh default array of 16 rather than an empty one;
            // this only happens when the map is empty.
            if (capacity > 0)
            {
                int[] newKeys = new int[capacity];
                Object[] newValues = new Object[capacity];
                if (count > 0)
                {
                    // Only the first count slots hold live data, so copying stops there.
                    System.Array.Copy(keys, 0, newKeys, 0, count);
                    System.Array.Copy(values, 0, newValues, 0, count);
                }

                keys = newKeys;
                values = newValues;
            }
            else
            {
                keys = new int[16];
                values = new Object[16];
            }
        }
    }

    /// <summary>
    /// returns the current number of entries of the Map.
    /// </summary>
    /// <returns>
    /// A <see cref="System.Int32"/>
    /// </returns>
    public int GetCount()
    {
        return count;
    }

    /// <summary>
    /// resets the map to an empty map with default capacity.
    /// </summary>
    public void Clear()
    {
        count = 0;
        keys = new int[16];
        values = new object[16];
    }

    /// <summary>
    /// performs a search on the map.
    /// </summary>
    /// <param name="key">
    /// the key to search for.
    /// </param>
    /// <returns>
    /// true, if the keys occurs in the map, false otherwise.
    /// </returns>
    public bool ContainsKey(int key)
    {
        // Same result as HasKey; both exist as aliases.
        return IndexOfKey(key) >= 0;
    }

    /// <summary>
    /// tests if the map contains a given key.
    /// </summary>
    /// <param name="key">
    /// the key to search for.
    /// </param>
    /// <returns>
    /// true, if the key is contained in the map, false otherwise.
    /// </returns>
    public bool HasKey(int key)
    {
        return IndexOfKey(key) >= 0;
    }

    /// <summary>
    /// tests, if the map contains a given value.
    /// </summary>
    /// <param name="value">
    /// the value to search for
    /// </param>
    /// <returns>
    /// true, if the map contains the value, false otherwise.
    /// </returns>
    public bool ContainsValue(object value)
    {
        return IndexOfValue(value) >= 0;
    }

    /// <summary>
    /// Copies all key-values pairs of this map to a target array, beginning at start.
    /// The targetArray gets filled with DictionaryEntry objects, each of which represents
    /// a key-value-pair.
    /// </summary>
    /// <param name="target">
    /// the target array to copy the map's entries to
    /// </param>
    /// <param name="start">
    /// A <see cref="System.Int32"/>
    /// </param>
    public void CopyTo(System.Array target, int start)
    {
        // Writes count entries starting at start; the target must have room for start plus count
        // elements.
        for (int index = 0; index < (int)GetCount(); index++)
        {
            System.Collections.DictionaryEntry entry = new System.Collections.DictionaryEntry(keys[index], values[index]);
            target.SetValue(entry, index + start);
        }
    }

    // grows the arrays to at least the required capacity
    private void EnsureCapacity(int required)
    {
        // Doubles the array, starting from 16 when it is empty, so repeated inserts cost amortised
        // constant time.
        int capacity = keys.Length == 0 ? 16 : keys.Length * 2;
        if (capacity < required) capacity = required;
        SetCapacity(capacity);
    }

    /// <summary>
    /// returns the value at index position.
    /// </summary>
    /// <param name="index">
    /// the index of the value to return.
    /// </param>
    /// <returns>
    /// the value at the given index.
    /// </returns>
    public object GetValueAt(int index)
    {
        if (index < 0 || index >= count) throw new System.ArgumentOutOfRangeException(StringTable.xjd(-301286219));
        return values[index];
    }

    /// <summary>
    /// returns the key at the given index position.
    /// </summary>
    /// <param name="index">
    /// the index of the key to return
    /// </param>
    /// <returns>
    /// the key at the given position.
    /// </returns>
    public int GetKeyAt(int index)
    {
        if (index < 0 || index >= count) throw new System.ArgumentOutOfRangeException(StringTable.xjd(-301286238));
        return keys[index];
    }

    /// <summary>
    /// implements an indexer. Sets/gets the value for key.
    /// </summary>
    public object this[int key]
    {
        get
        {
            int index = IndexOfKey(key);
            // A missing key returns null, which cannot be told apart from a stored null value.
            if (index < 0) return null;

            return values[index];
        }
        set
        {
            // Setting an existing key overwrites its value, unlike Add, which throws on a
            // duplicate.
            int index = EndianHelper.ttu(keys, 0, count, key);
            if (index >= 0)
            {
                values[index] = value;
                return;
            }
            InsertAt(~index, key, value);
        }
    }

    /// <summary>
    /// returns the index for the key given. If the key is not in the map, -1 is returned.
    /// </summary>
    /// <param name="key">
    /// the key to search for.
    /// </param>
    /// <returns>
    /// the index of the key queried, or -1, if the key does not exist in the map.
    /// </returns>
    public int IndexOfKey(int key)
    {
        int index = EndianHelper.ttu(keys, 0, count, key);
        // Collapses the complemented insertion point to plain -1, so callers lose where the key
        // would go.
        if (index < 0) return -1;

        return index;
    }

    /// <summary>
    /// returns the index for the given value.
    /// </summary>
    /// <param name="value">
    /// the value to return the index for.
    /// </param>
    /// <returns>
    /// the index of the value if found, else -1
    /// </returns>
    public int IndexOfValue(object value)
    {
        // The search is limited to the first count slots so stale array slots past the end are
        // never matched.
        return System.Array.IndexOf(values, value, 0, count);
    }

    #region internal tools

    private void InsertAt(int index, int key, object value)
    {
        // Growth happens before the shift so the copy one slot to the right stays in bounds.
        if (count == keys.Length) EnsureCapacity(count + 1);
        if (index < count)
        {
            // Shifts the tail right by one to open the slot; with count 3 and index 1, entries 1
            // and 2 move to 2 and 3.
            System.Array.Copy(keys, index, keys, index + 1, count - index);
            System.Array.Copy(values, index, values, index + 1, count - index);
        }
        keys[index] = key;
        values[index] = value;
        count++;
    }

    #endregion

    /// <summary>
    /// discards the entry form the map.
    /// </summary>
    /// <param name="index"></param>
    public void RemoveAt(int index)
    {
        if (index < 0 || index >= count) throw new System.ArgumentOutOfRangeException(StringTable.xjd(-301286241));
        // Count is lowered first so the copy below moves exactly the entries after the removed
        // one.
        count--;
        if (index < count)
        {
            System.Array.Copy(keys, index + 1, keys, index, count - index);
            System.Array.Copy(values, index + 1, values, index, count - index);
        }
        // for safe memory management / leak prevention
        keys[count] = 0;
        values[count] = null;
    }

    /// <summary>
    /// removes the key-value pair under key from the map. If no such key
    ///  exists, the map is not changed.
    /// </summary>
    /// <param name="key">
    /// the key of the pair to remove.
    /// </param>
    public void RemoveKey(int key)
    {
        int index = IndexOfKey(key);
        if (index >= 0)
        {
            RemoveAt(index);
        }

    }

    /// <summary>
    /// sets the value at a given index position. Throws an exception if the index is illegal.
    /// </summary>
    /// <param name="index">
    /// the index
    /// </param>
    /// <param name="value">
    /// the value
    /// </param>
    public void SetValueAt(int index, object value)
    {
        if (index < 0 || index >= count) throw new System.ArgumentOutOfRangeException(StringTable.xjd(-301286252));
        values[index] = value;
    }

    /// <summary>
    /// resize the map to the smallest possible size, i.e. its number
    /// of entries.
    /// </summary>
    public void TrimToSize()
    {
        // With no entries this becomes a capacity of 16, not 0, because of the zero case in
        // SetCapacity.
        SetCapacity(count);
    }
}
