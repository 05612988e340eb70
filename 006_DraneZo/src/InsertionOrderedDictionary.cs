/*
 * Keeps key/value pairs in a Dictionary for hashed lookup and mirrors their keys in a List that
 * records position. Pairs can therefore be reached by key or by index, and they are enumerated in
 * the order they were added or inserted. Mutating members update both stores together, so the list
 * holds exactly the dictionary's keys, each once. Finding the position of a key scans the list
 * linearly. The nested KeyCollection and ValueCollection are read-only views that read the owning
 * instance's live stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
/// <summary>
/// Both type parameters are limited to reference types, and the dictionary's comparer decides key
/// equality for the positional scans as well as for hashing.
/// </summary>
internal sealed class InsertionOrderedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable, IList<KeyValuePair<TKey, TValue>> where TKey : class where TValue : class
{
    /// <summary>
    /// Holds the pairs and owns key equality; Count is always read from here, not from the list.
    /// </summary>
    private readonly Dictionary<TKey, TValue> dictionary;
    /// <summary>
    /// Keys in enumeration order; position i maps to the pair whose key is orderedKeys[i], so this
    /// list must never gain or lose a key without the dictionary doing the same.
    /// </summary>
    private readonly List<TKey> orderedKeys;
    public InsertionOrderedDictionary()
    {
        this.dictionary = new Dictionary<TKey, TValue>();
        this.orderedKeys = new List<TKey>();
    }
    public InsertionOrderedDictionary(int capacity)
    {
        this.dictionary = new Dictionary<TKey, TValue>(capacity);
        this.orderedKeys = new List<TKey>(capacity);
    }
    /// <summary>
    /// The comparer goes only to the dictionary; list scans reuse it through dictionary.Comparer,
    /// so both stores agree on which keys are equal.
    /// </summary>
    public InsertionOrderedDictionary(IEqualityComparer<TKey> comparer)
    {
        this.dictionary = new Dictionary<TKey, TValue>(comparer);
        this.orderedKeys = new List<TKey>();
    }
    public InsertionOrderedDictionary(int capacity, IEqualityComparer<TKey> comparer)
    {
        this.dictionary = new Dictionary<TKey, TValue>(capacity, comparer);
        this.orderedKeys = new List<TKey>(capacity);
    }
    /// <summary>
    /// Dictionary.Add runs first, so a duplicate key throws before the list changes; a new key
    /// always lands at the end of the order.
    /// </summary>
    public void Add(TKey key, TValue value)
    {
        this.dictionary.Add(key, value);
        this.orderedKeys.Add(key);
    }
    public void InsertPair(int index, TKey key, TValue value)
    {
        // An index equal to Count is allowed and places the key last; with 3 pairs, index 3
        // appends, while index 0 puts the new key first and shifts the other three up by one.
        if (index < 0 || index > this.dictionary.Count)
        {
            DiagnosticLog.bfhw("index", "عقلة تحت الصّفر أو بعد العدّ.");
        }
        this.dictionary.Add(key, value);
        this.orderedKeys.Insert(index, key);
    }
    public bool ContainsKey(TKey key)
    {
        return this.dictionary.ContainsKey(key);
    }
    public TKey GetKeyAt(int index)
    {
        return this.orderedKeys[index];
    }
    /// <summary>
    /// Returns -1 at once when the hash lookup misses, so only present keys pay for the linear
    /// walk, whose cost grows with the key's position.
    /// </summary>
    public int IndexOfKey(TKey key)
    {
        if (!this.dictionary.ContainsKey(key))
        {
            return -1;
        }
        int count = this.orderedKeys.Count;
        for (int i = 0; i < count; i++)
        {
            if (this.dictionary.Comparer.Equals(this.orderedKeys[i], key))
            {
                return i;
            }
        }
        return -1;
    }
    public InsertionOrderedDictionary<TKey, TValue>.KeyCollection GetKeyCollection()
    {
        return new InsertionOrderedDictionary<TKey, TValue>.KeyCollection(this);
    }
    public bool Remove(TKey key)
    {
        // The list is scanned only after the hash removal succeeds; the loop stops at the first
        // match because each key appears once.
        if (this.dictionary.Remove(key))
        {
            int count = this.orderedKeys.Count;
            for (int i = 0; i < count; i++)
            {
                if (this.dictionary.Comparer.Equals(this.orderedKeys[i], key))
                {
                    this.orderedKeys.RemoveAt(i);
                    break;
                }
            }
            return true;
        }
        return false;
    }
    public void RemoveAt(int index)
    {
        // Reading the key first means a bad index throws from the list before either store is
        // changed.
        TKey key = this.orderedKeys[index];
        this.dictionary.Remove(key);
        this.orderedKeys.RemoveAt(index);
    }
    public bool TryGetValue(TKey key, out TValue value)
    {
        return this.dictionary.TryGetValue(key, out value);
    }
    public InsertionOrderedDictionary<TKey, TValue>.ValueCollection GetValueCollection()
    {
        return new InsertionOrderedDictionary<TKey, TValue>.ValueCollection(this);
    }
    /// <summary>
    /// Positional indexer: the setter replaces the value in place and never moves or adds a key.
    /// </summary>
    public TValue this[int index]
    {
        get
        {
            return this.dictionary[this.orderedKeys[index]];
        }
        set
        {
            this.dictionary[this.orderedKeys[index]] = value;
        }
    }
    public TValue this[TKey key]
    {
        get
        {
            return this.dictionary[key];
        }
        set
        {
            // A new key is appended to the order, while an existing key keeps its slot; setting
            // the value for the middle key of three leaves the order unchanged.
            if (!this.dictionary.ContainsKey(key))
            {
                this.orderedKeys.Add(key);
            }
            this.dictionary[key] = value;
        }
    }
    /// <summary>
    /// Same upsert rule as the key indexer's setter.
    /// </summary>
    public void SetValueByKey(TKey key, TValue value)
    {
        if (!this.dictionary.ContainsKey(key))
        {
            this.orderedKeys.Add(key);
        }
        this.dictionary[key] = value;
    }
    public void Clear()
    {
        this.dictionary.Clear();
        this.orderedKeys.Clear();
    }
    public int Count
    {
        get
        {
            return this.dictionary.Count;
        }
    }
    /// <summary>
    /// Copies every pair into a fresh list before returning, so the caller may change this
    /// dictionary during enumeration without invalidating it, at the cost of one allocation per
    /// call.
    /// </summary>
    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        TKey key = default(TKey);
        List<KeyValuePair<TKey, TValue>> list = new List<KeyValuePair<TKey, TValue>>();
        foreach (TKey current in this.orderedKeys)
        {
            key = current;
            list.Add(new KeyValuePair<TKey, TValue>(key, this.dictionary[key]));
        }
        return list.GetEnumerator();
    }
    /// <summary>
    /// Matches only when the key is present and its stored value equals item.Value by
    /// object.Equals; the result is then the key's position.
    /// </summary>
    int IList<KeyValuePair<TKey, TValue>>.IndexOf(KeyValuePair<TKey, TValue> item)
    {
        TValue existing;
        if (!this.dictionary.TryGetValue(item.Key, out existing))
        {
            return -1;
        }
        if (!object.Equals(item.Value, existing))
        {
            return -1;
        }
        int count = this.orderedKeys.Count;
        for (int i = 0; i < count; i++)
        {
            if (this.dictionary.Comparer.Equals(this.orderedKeys[i], item.Key))
            {
                return i;
            }
        }
        return -1;
    }
    void IList<KeyValuePair<TKey, TValue>>.Insert(int index, KeyValuePair<TKey, TValue> item)
    {
        // Same bounds rule as InsertPair: the index may range from 0 to Count inclusive.
        if (index < 0 || index > this.dictionary.Count)
        {
            DiagnosticLog.bfhw("index", "عقلة تحت الصّفر أو بعد العدّ.");
        }
        this.dictionary.Add(item.Key, item.Value);
        this.orderedKeys.Insert(index, item.Key);
    }
    KeyValuePair<TKey, TValue> IList<KeyValuePair<TKey, TValue>>.this[int index]
    {
        get
        {
            TKey key = this.orderedKeys[index];
            TValue value = this.dictionary[key];
            return new KeyValuePair<TKey, TValue>(key, value);
        }
        set
        {
            TKey key = this.orderedKeys[index];
            // Same key: only the value changes and the slot stays. Different key: Add runs before
            // Remove, so a new key that is already present throws with both stores untouched; then
            // the old key is dropped and the new key takes over its slot.
            if (this.dictionary.Comparer.Equals(key, value.Key))
            {
                this.dictionary[value.Key] = value.Value;
                return;
            }
            this.dictionary.Add(value.Key, value.Value);
            this.dictionary.Remove(key);
            this.orderedKeys[index] = value.Key;
        }
    }
    ICollection<TKey> IDictionary<TKey, TValue>.Keys
    {
        get
        {
            return this.GetKeyCollection();
        }
    }
    ICollection<TValue> IDictionary<TKey, TValue>.Values
    {
        get
        {
            return this.GetValueCollection();
        }
    }
    /// <summary>
    /// Same order of steps as Add(TKey, TValue).
    /// </summary>
    void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
    {
        this.dictionary.Add(item.Key, item.Value);
        this.orderedKeys.Add(item.Key);
    }
    bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
    {
        TValue existing;
        if (!this.dictionary.TryGetValue(item.Key, out existing))
        {
            return false;
        }
        // Both the key and the value must match; a present key with another value yields false.
        return object.Equals(existing, item.Value);
    }
    void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
    {
        if (array == null)
        {
            DiagnosticLog.bfid("array");
            return;
        }
        if (arrayIndex < 0)
        {
            DiagnosticLog.bfhw("arrayIndex", string.Format(CultureInfo.CurrentCulture, "يكمن أن يكون مفهرس المصفوفة بعد الصّفر، الفهرس المتلقّى هو {0}", new object[]
            {
                arrayIndex
            }));
        }
        // Checks room from arrayIndex onward; for example, 5 pairs into an array of length 8
        // starting at 4 need 5 slots but only 4 remain, so this branch is taken.
        if (this.dictionary.Count > array.Length - arrayIndex)
        {
            DiagnosticLog.bfho("المصفوفة الهدف التي يُنسخ العنصر إليها لا تملك العدد الكافي للسَعة بدايةً من الفهرس المحدّد.", "array");
        }
        // Pairs are written in list order, not in the dictionary's internal order.
        foreach (TKey key in this.orderedKeys)
        {
            TValue value = this.dictionary[key];
            array[arrayIndex] = new KeyValuePair<TKey, TValue>(key, value);
            arrayIndex++;
        }
    }
    bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly
    {
        get
        {
            return false;
        }
    }
    bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
    {
        TValue existing;
        if (!this.dictionary.TryGetValue(item.Key, out existing))
        {
            return false;
        }
        // A pair is removed only when the value matches too, so a present key holding another
        // value leaves both stores untouched.
        if (!object.Equals(item.Value, existing))
        {
            return false;
        }
        this.dictionary.Remove(item.Key);
        int count = this.orderedKeys.Count;
        for (int i = 0; i < count; i++)
        {
            if (this.dictionary.Comparer.Equals(this.orderedKeys[i], item.Key))
            {
                this.orderedKeys.RemoveAt(i);
                break;
            }
        }
        return true;
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }
    /// <summary>
    /// Read-only view of the values in key order, reading the owner's stores on each call, so later
    /// changes to the owner show through.
    /// </summary>
    public sealed class ValueCollection : ICollection<TValue>, IEnumerable<TValue>, IEnumerable
    {
        private readonly InsertionOrderedDictionary<TKey, TValue> source;
        public ValueCollection(InsertionOrderedDictionary<TKey, TValue> source)
        {
            this.source = (source ?? DiagnosticLog.bfid<InsertionOrderedDictionary<TKey, TValue>>("source"));
        }
        public void CopyTo(TValue[] array, int arrayIndex)
        {
            if (array == null)
            {
                DiagnosticLog.bfid("array");
                return;
            }
            if (arrayIndex < 0)
            {
                DiagnosticLog.bfhw("arrayIndex", string.Format(CultureInfo.CurrentCulture, "يكمن أن يكون مفهرس المصفوفة بعد الصّفر، الفهرس المتلقّى هو {0}", new object[]
                {
                    arrayIndex
                }));
            }
            // Same room check as the outer CopyTo.
            if (this.source.dictionary.Count > array.Length - arrayIndex)
            {
                DiagnosticLog.bfho("المصفوفة الهدف التي يُنسخ العنصر إليها لا تملك العدد الكافي للسَعة بدايةً من الفهرس المحدّد.", "array");
            }
            foreach (TKey key in this.source.orderedKeys)
            {
                TValue value = this.source.dictionary[key];
                array[arrayIndex] = value;
                arrayIndex++;
            }
        }
        public int Count
        {
            get
            {
                return this.source.dictionary.Count;
            }
        }
        /// <summary>
        /// Takes a snapshot like the outer enumerator, so modifying the owner while enumerating
        /// does not disturb it.
        /// </summary>
        public IEnumerator<TValue> GetEnumerator()
        {
            TKey key = default(TKey);
            List<TValue> list = new List<TValue>();
            foreach (TKey current in this.source.orderedKeys)
            {
                key = current;
                TValue value = this.source.dictionary[key];
                list.Add(value);
            }
            return list.GetEnumerator();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        bool ICollection<TValue>.Contains(TValue item)
        {
            // Delegates to Dictionary.ContainsValue, a linear search that ignores order.
            return this.source.dictionary.ContainsValue(item);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        void ICollection<TValue>.Add(TValue item)
        {
            DiagnosticLog.bfhz("المجموعة للقراءة فقط. العملية غير مدعومة.");
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        void ICollection<TValue>.Clear()
        {
            DiagnosticLog.bfhz("المجموعة للقراءة فقط. العملية غير مدعومة.");
        }
        /// <summary>
        /// Reports read-only; Add, Clear and Remove route to DiagnosticLog instead of changing
        /// anything.
        /// </summary>
        bool ICollection<TValue>.IsReadOnly
        {
            get
            {
                return true;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        bool ICollection<TValue>.Remove(TValue item)
        {
            DiagnosticLog.bfhz("المجموعة للقراءة فقط. العملية غير مدعومة.");
            return false;
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
    /// <summary>
    /// Read-only view of the keys in insertion order, backed directly by the owner's key list.
    /// </summary>
    public sealed class KeyCollection : ICollection<TKey>, IEnumerable<TKey>, IEnumerable
    {
        private readonly InsertionOrderedDictionary<TKey, TValue> source;
        public KeyCollection(InsertionOrderedDictionary<TKey, TValue> source)
        {
            this.source = (source ?? DiagnosticLog.bfid<InsertionOrderedDictionary<TKey, TValue>>("source"));
        }
        public void CopyTo(TKey[] array, int arrayIndex)
        {
            // Delegates to List.CopyTo, so argument and room checks come from List rather than
            // from this class's own checks.
            this.source.orderedKeys.CopyTo(array, arrayIndex);
        }
        public int Count
        {
            get
            {
                return this.source.dictionary.Count;
            }
        }
        public IEnumerator<TKey> GetEnumerator()
        {
            // Unlike the other enumerators, this returns the list's own enumerator with no
            // snapshot, so adding or removing keys mid-enumeration makes List's enumerator throw.
            return (IEnumerator<TKey>)this.source.orderedKeys.GetEnumerator();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        bool ICollection<TKey>.Contains(TKey item)
        {
            // Hashed lookup through the owner's dictionary, not a scan of the list.
            return this.source.dictionary.ContainsKey(item);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        void ICollection<TKey>.Add(TKey item)
        {
            DiagnosticLog.bfhz("المجموعة للقراءة فقط. العملية غير مدعومة.");
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        void ICollection<TKey>.Clear()
        {
            DiagnosticLog.bfhz("المجموعة للقراءة فقط. العملية غير مدعومة.");
        }
        /// <summary>
        /// Reports read-only; Add, Clear and Remove route to DiagnosticLog and change nothing.
        /// </summary>
        bool ICollection<TKey>.IsReadOnly
        {
            get
            {
                return true;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        bool ICollection<TKey>.Remove(TKey item)
        {
            DiagnosticLog.bfhz("المجموعة للقراءة فقط. العملية غير مدعومة.");
            return false;
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
