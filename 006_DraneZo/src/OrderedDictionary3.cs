/*
 * Keeps key/value pairs in two stores: a hash dictionary for lookups by key under the supplied
 * comparer, and a list that fixes enumeration order. That order is insertion order, unless
 * InsertAt or the positional setter place entries elsewhere. Every mutator updates both stores, so
 * the list must hold exactly the dictionary's entries, once each. Key lookups, ContainsKey and
 * Count read the dictionary, while enumeration, CopyTo and positional access read the list. Keys
 * and Values return live, read-only views over that same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class OrderedDictionary3<TKey, TValue> : IOrderedMap<TKey, TValue>, System.Collections.Generic.IDictionary<TKey, TValue>
{
    /// <summary>
    /// Ordered copy of every entry; its indexes are the positions used by the int indexer, InsertAt
    /// and RemoveAt.
    /// </summary>
    private readonly System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<TKey, TValue>> list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<TKey, TValue>>();

    private System.Collections.Generic.Dictionary<TKey, TValue> dictionary;

    public OrderedDictionary3(System.Collections.Generic.IEqualityComparer<TKey> comparer)
    {
        this.dictionary = new System.Collections.Generic.Dictionary<TKey, TValue>(comparer);
        // Kept separately so the linear searches over the list match keys the same way the
        // dictionary does.
        this.comparer = comparer;
    }

    private readonly System.Collections.Generic.IEqualityComparer<TKey> comparer;

    public TValue this[TKey key]
    {
        get
        {
            return this.dictionary[key];
        }
        set
        {
            if (this.dictionary.ContainsKey(key))
            {
                // Linear search, so cost grows with Count; the key was just found in the
                // dictionary, so the index is not -1 while both stores agree.
                int elementIndex = this.list.FindIndex(e => this.comparer.Equals(e.Key, key));

                this.dictionary[key] = value;
                // The entry keeps its position and only its value changes: an existing key at
                // index 2 stays at index 2.
                this.list[elementIndex] = new System.Collections.Generic.KeyValuePair<TKey, TValue>(key, value);
            }
            else
            {
                // A key not yet present goes to the end of the order.
                this.Add(key, value);
            }
        }
    }

    public ICollection<TKey> Keys
    {
        get
        {
            return new OrderedKeys(this);
        }
    }

    public ICollection<TValue> Values
    {
        get
        {
            return new OrderedValues(this);
        }
    }

    public int Count => this.dictionary.Count;

    public bool IsReadOnly => false;

    public KeyValuePair<TKey, TValue> this[int index]
    {
        get
        {
            return this.list[index];
        }
        set
        {
            KeyValuePair<TKey, TValue> old = this.list[index];
            // Order matters in both cases. With the same key, the old entry is removed first so
            // Add does not reject it as a duplicate. With a different key, Add runs first: if the
            // new key already exists, it throws before anything is removed, leaving both stores
            // unchanged.
            bool sameKey = this.dictionary.Comparer.Equals(old.Key, value.Key);
            if (sameKey) this.dictionary.Remove(old.Key);
            this.dictionary.Add(value.Key, value.Value);
            if (!sameKey) this.dictionary.Remove(old.Key);
            this.list[index] = value;
        }
    }

    public void Add(TKey key, TValue value)
    {
        this.Add(new System.Collections.Generic.KeyValuePair<TKey, TValue>(key, value));
    }

    public void Add(System.Collections.Generic.KeyValuePair<TKey, TValue> item)
    {
        // Dictionary first: a duplicate key throws here, before the list is touched, so the list
        // never gains an entry the dictionary lacks.
        this.dictionary.Add(item.Key, item.Value);
        this.list.Add(item);
    }

    public void Clear()
    {
        this.dictionary.Clear();
        this.list.Clear();
    }

    public bool Contains(System.Collections.Generic.KeyValuePair<TKey, TValue> item)
    {
        // Matches on both the key and the value, not the key alone.
        return this.dictionary.Contains(item);
    }

    public bool ContainsKey(TKey key)
    {
        return this.dictionary.ContainsKey(key);
    }

    public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
    {
        // Copies in list order, not hash order.
        this.list.CopyTo(array, arrayIndex);
    }

    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        return (IEnumerator<KeyValuePair<TKey, TValue>>)this.list.GetEnumerator();
    }

    public void InsertAt(int index, TKey key, TValue value)
    {
        // A duplicate key fails here before the list shifts later entries up by one; inserting x
        // at 1 into [a,b,c] gives [a,x,b,c].
        this.dictionary.Add(key, value);
        this.list.Insert(index, new System.Collections.Generic.KeyValuePair<TKey, TValue>(key, value));
    }

    public bool Remove(TKey key)
    {
        if (this.dictionary.ContainsKey(key))
        {
            // Uses the same comparer as the dictionary, so a key that is equal only under that
            // comparer still finds its list entry.
            int elementIndex = this.list.FindIndex(e => this.comparer.Equals(e.Key, key));

            this.list.RemoveAt(elementIndex);

            // Can only throw if the two stores have come apart, since the key was found just
            // above.
            if (!this.dictionary.Remove(key)) throw new InvalidOperationException();

            return true;
        }
        else
        {
            return false;
        }
    }

    public bool Remove(System.Collections.Generic.KeyValuePair<TKey, TValue> item)
    {
        // Only the key is used and the pair's value is ignored, so a pair with a different value
        // still removes the entry.
        return this.Remove(item.Key);
    }

    public void RemoveAt(int index)
    {
        // Reads the entry first to learn its key; an out-of-range index throws here, before either
        // store changes.
        System.Collections.Generic.KeyValuePair<TKey, TValue> kvp = this.list[index];

        TKey key = kvp.Key;

        this.dictionary.Remove(key);
        this.list.RemoveAt(index);
    }

    public bool TryGetValue(TKey key, out TValue value)
    {
        return this.dictionary.TryGetValue(key, out value);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.list.GetEnumerator();

    /// <summary>
    /// Live view holding a reference to the owner, so it reflects later additions and removals;
    /// every mutator throws NotSupportedException.
    /// </summary>
    private sealed class OrderedKeys :
        System.Collections.Generic.ICollection<TKey>
    {
        private readonly OrderedDictionary3<TKey, TValue> adaptee;

        public OrderedKeys(OrderedDictionary3<TKey, TValue> adaptee)
        {
            this.adaptee = adaptee;
        }

        public int Count => this.adaptee.list.Count;

        public bool IsReadOnly => true;

        public void Add(TKey item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(TKey item)
        {
            // Membership goes through the dictionary, and so through the comparer, rather than
            // scanning the list.
            return this.adaptee.dictionary.Keys.Contains(item);
        }

        public void CopyTo(TKey[] array, int arrayIndex)
        {
            // No bounds check: with 3 keys and arrayIndex 2 it writes slots 2 to 4, and an array
            // too short throws partway through.
            for (int i = 0; i < this.adaptee.list.Count; i++)
            {
                array[i + arrayIndex] = this.adaptee.list[i].Key;
            }
        }

        public System.Collections.Generic.IEnumerator<TKey> GetEnumerator()
        {
            // Projects keys lazily in list order; changing the owner during enumeration makes the
            // list enumerator throw.
            return this.adaptee.list.Select(e => e.Key).GetEnumerator();
        }

        public bool Remove(TKey item)
        {
            throw new NotSupportedException();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    /// <summary>
    /// Same live, read-only view as OrderedKeys, over values instead of keys.
    /// </summary>
    private sealed class OrderedValues :
        System.Collections.Generic.ICollection<TValue>
    {
        private readonly OrderedDictionary3<TKey, TValue> adaptee;

        public OrderedValues(OrderedDictionary3<TKey, TValue> adaptee)
        {
            this.adaptee = adaptee;
        }

        public int Count => this.adaptee.list.Count;

        public bool IsReadOnly => true;

        public void Add(TValue item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(TValue item)
        {
            // Values are compared through the dictionary's value collection, not through the key
            // comparer.
            return this.adaptee.dictionary.Values.Contains(item);
        }

        public void CopyTo(TValue[] array, int arrayIndex)
        {
            for (int i = 0; i < this.adaptee.list.Count; i++)
            {
                array[i + arrayIndex] = this.adaptee.list[i].Value;
            }
        }

        public System.Collections.Generic.IEnumerator<TValue> GetEnumerator()
        {
            return this.adaptee.list.Select(e => e.Value).GetEnumerator();
        }

        public bool Remove(TValue item)
        {
            throw new NotSupportedException();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
