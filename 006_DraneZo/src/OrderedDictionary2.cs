/*
 * Keeps a dictionary of key/value pairs that also remembers insertion order, so items can be
 * looked up by key or reached by position. A hash Dictionary answers key lookups and counts, and a
 * List of pairs keeps the order used for enumeration, CopyTo and integer indexing. Every mutating
 * member updates both stores so they hold the same keys. The Keys and Values properties return
 * read-only views that read the owner's list directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

sealed class OrderedDictionary2<T0, T1> : IOrderedMap<T0, T1>, IDictionary<T0, T1>
{
    private readonly Dictionary<T0, T1> dictionary;
    /// <summary>
    /// Mirrors dictionary in order. Code that changes one store must change the other, or
    /// positional and key access will disagree.
    /// </summary>
    private readonly List<KeyValuePair<T0, T1>> entries;
    private readonly IEqualityComparer<T0> comparer;

    public OrderedDictionary2(IEqualityComparer<T0> keyComparer)
    {
        entries = new List<KeyValuePair<T0, T1>>();
        dictionary = new Dictionary<T0, T1>(keyComparer);
        comparer = keyComparer;
    }

    /// <summary>
    /// Setting an existing key replaces its value in place, so the key keeps its position. A new
    /// key is appended at the end through Add.
    /// </summary>
    public T1 this[T0 index]
    {
        get { return dictionary[index]; }
        set
        {
            if (dictionary.ContainsKey(index))
            {
                // Linear scan using the same comparer as the dictionary, so it finds the entry the
                // dictionary matched.
                int position = entries.FindIndex(entry => comparer.Equals(entry.Key, index));
                dictionary[index] = value;
                entries[position] = new KeyValuePair<T0, T1>(index, value);
            }
            else
            {
                Add(index, value);
            }
        }
    }

    public ICollection<T0> Keys
    {
        get
        {
            return new KeyCollection2(this);
        }
    }

    public ICollection<T1> Values
    {
        get
        {
            return new ValueCollection2(this);
        }
    }

    public int Count
    {
        get { return dictionary.Count; }
    }

    public bool IsReadOnly
    {
        get { return false; }
    }

    /// <summary>
    /// Setting by position can change the key.
    /// </summary>
    public KeyValuePair<T0, T1> this[int index]
    {
        get { return entries[index]; }
        set
        {
            KeyValuePair<T0, T1> old = entries[index];
            bool sameKey = dictionary.Comparer.Equals(old.Key, value.Key);
            // With the same key, the old entry is removed first, because Add would otherwise throw
            // on the duplicate.
            if (sameKey)
            {
                dictionary.Remove(old.Key);
            }
            dictionary.Add(value.Key, value.Value);
            // With a different key, Add runs before the old key is removed. If the new key already
            // exists elsewhere, Add throws and neither store changes.
            if (!sameKey)
            {
                dictionary.Remove(old.Key);
            }
            entries[index] = value;
        }
    }

    public void Add(T0 key, T1 value)
    {
        Add(new KeyValuePair<T0, T1>(key, value));
    }

    /// <summary>
    /// The dictionary is updated first, so a duplicate key throws before the list is touched.
    /// </summary>
    public void Add(KeyValuePair<T0, T1> item)
    {
        dictionary.Add(item.Key, item.Value);
        entries.Add(item);
    }

    public void Clear()
    {
        dictionary.Clear();
        entries.Clear();
    }

    /// <summary>
    /// Matches on both key and value, using the dictionary's pair lookup.
    /// </summary>
    public bool Contains(KeyValuePair<T0, T1> item)
    {
        return dictionary.Contains(item);
    }

    public bool ContainsKey(T0 key)
    {
        return dictionary.ContainsKey(key);
    }

    public void CopyTo(KeyValuePair<T0, T1>[] array, int index)
    {
        entries.CopyTo(array, index);
    }

    public IEnumerator<KeyValuePair<T0, T1>> GetEnumerator()
    {
        return entries.GetEnumerator();
    }

    /// <summary>
    /// Puts the pair at the given position rather than at the end. Key uniqueness is checked first
    /// by dictionary.Add.
    /// </summary>
    public void InsertPair(int index, T0 key, T1 value)
    {
        dictionary.Add(key, value);
        entries.Insert(index, new KeyValuePair<T0, T1>(key, value));
    }

    /// <summary>
    /// Returns false for an absent key. Otherwise it removes the list entry, found by linear scan,
    /// and then the dictionary entry.
    /// </summary>
    public bool Remove(T0 key)
    {
        if (dictionary.ContainsKey(key))
        {
            int position = entries.FindIndex(entry => comparer.Equals(entry.Key, key));
            entries.RemoveAt(position);
            if (!dictionary.Remove(key))
            {
                throw new InvalidOperationException();
            }
            return true;
        }
        return false;
    }

    public bool Remove(KeyValuePair<T0, T1> item)
    {
        return Remove(item.Key);
    }

    /// <summary>
    /// Reading entries[index] first means a bad index throws before either store changes.
    /// </summary>
    public void RemoveEntryAt(int index)
    {
        KeyValuePair<T0, T1> item = entries[index];
        T0 key = item.Key;
        dictionary.Remove(key);
        entries.RemoveAt(index);
    }

    public bool TryGetValue(T0 key, out T1 value)
    {
        return dictionary.TryGetValue(key, out value);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return entries.GetEnumerator();
    }

    #region Nested type: KeyCollection2

    /// <summary>
    /// A new view is created on each Keys call. It reads the owner live, so later changes to the
    /// owner show through it.
    /// </summary>
    private sealed class KeyCollection2 : ICollection<T0>
    {
        private readonly OrderedDictionary2<T0, T1> owner;

        public KeyCollection2(OrderedDictionary2<T0, T1> map)
        {
            owner = map;
        }

        public int Count
        {
            get { return owner.entries.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public void Add(T0 item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(T0 item)
        {
            return owner.dictionary.Keys.Contains(item);
        }

        /// <summary>
        /// Writes Count keys in list order starting at index, and the array must have room for
        /// them.
        /// </summary>
        public void CopyTo(T0[] array, int index)
        {
            for (int i = 0; i < owner.entries.Count; i++)
            {
                array[index + i] = owner.entries[i].Key;
            }
        }

        public IEnumerator<T0> GetEnumerator()
        {
            return owner.entries.Select(entry => entry.Key)
                .GetEnumerator();
        }

        public bool Remove(T0 item)
        {
            throw new NotSupportedException();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
    #endregion


    #region Nested type: ValueCollection2

    private sealed class ValueCollection2 : ICollection<T1>
    {
        private readonly OrderedDictionary2<T0, T1> owner;

        public ValueCollection2(OrderedDictionary2<T0, T1> map)
        {
            owner = map;
        }

        public int Count
        {
            get { return owner.entries.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public void Add(T1 item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks against the dictionary's values, so the search is linear in Count.
        /// </summary>
        public bool Contains(T1 item)
        {
            return owner.dictionary.Values.Contains(item);
        }

        public void CopyTo(T1[] array, int index)
        {
            for (int i = 0; i < owner.entries.Count; i++)
            {
                array[index + i] = owner.entries[i].Value;
            }
        }

        public IEnumerator<T1> GetEnumerator()
        {
            return owner.entries.Select(entry => entry.Value)
                .GetEnumerator();
        }

        public bool Remove(T1 item)
        {
            throw new NotSupportedException();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
    #endregion
}
