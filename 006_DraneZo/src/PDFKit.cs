/// <summary>
/// Keeps key/value pairs in a hash dictionary for lookup, while a parallel key list records each
/// key's position, so enumeration, copying and positional access follow insertion order or explicit
/// insert positions rather than hash order. Mutating paths update the dictionary before the list,
/// so a duplicate key rejected by the dictionary leaves the list untouched. Key-based removal and
/// index lookup scan the list linearly using the dictionary's comparer. The nested key and value
/// collections are read-only live views over both fields. ItemLists2 separately holds two lists and
/// returns the same instances to callers.
/// </summary>
internal sealed class InsertionOrderedDictionary<T0, T1> : System.Collections.Generic.IDictionary<T0, T1>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.IEnumerable, System.Collections.Generic.IList<System.Collections.Generic.KeyValuePair<T0, T1>> where T0 : class where T1 : class {
    /// <summary>
    /// Holds the values and decides key equality; its Count is the collection's Count.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<T0, T1> dictionary;
    /// <summary>
    /// Records key order; it must hold exactly the dictionary's keys, each once, or positional
    /// access and enumeration break.
    /// </summary>
    private readonly System.Collections.Generic.List<T0> keys;

    public InsertionOrderedDictionary() {
        dictionary = new System.Collections.Generic.Dictionary<T0, T1>();
        keys = new System.Collections.Generic.List<T0>();
    }

    public InsertionOrderedDictionary(int capacity) {
        dictionary = new System.Collections.Generic.Dictionary<T0, T1>(capacity);
        keys = new System.Collections.Generic.List<T0>(capacity);
    }

    /// <summary>
    /// The comparer is given only to the dictionary; every list search uses dictionary.Comparer, so
    /// both structures apply the same equality.
    /// </summary>
    public InsertionOrderedDictionary(System.Collections.Generic.IEqualityComparer<T0> comparer) {
        dictionary = new System.Collections.Generic.Dictionary<T0, T1>(comparer);
        keys = new System.Collections.Generic.List<T0>();
    }

    public InsertionOrderedDictionary(int capacity, System.Collections.Generic.IEqualityComparer<T0> comparer) {
        dictionary = new System.Collections.Generic.Dictionary<T0, T1>(capacity, comparer);
        keys = new System.Collections.Generic.List<T0>(capacity);
    }

    /// <summary>
    /// If the dictionary throws on a duplicate or null key, the list is never appended, keeping the
    /// two in step.
    /// </summary>
    public void Add(T0 key, T1 value) {
        dictionary.Add(key, value);
        keys.Add(key);
    }

    /// <summary>
    /// Places the key at a chosen position instead of the end, shifting later keys up by one.
    /// </summary>
    public void InsertAt(int index, T0 key, T1 value) {
        // Index may equal Count, which appends: with 3 entries, index 3 goes last and index 4
        // throws.
        if (index < 0 || index > dictionary.Count) {
            ThrowHelper2.ThrowOutOfRange(StringDecoder2.GetString(1580710985), StringDecoder2.GetString(1579502297));
        }
        dictionary.Add(key, value);
        keys.Insert(index, key);
    }

    public bool ContainsKey(T0 key) {
        return dictionary.ContainsKey(key);
    }

    public T0 GetKeyAt(int index) {
        return keys[index];
    }

    /// <summary>
    /// The hash check lets missing keys return -1 without scanning the list; present keys cost a
    /// linear search.
    /// </summary>
    public int IndexOfKey(T0 key) {
        if (!dictionary.ContainsKey(key)) {
            return -1;
        }
        for (int count = keys.Count, i = 0; i < count; i++) {
            if (dictionary.Comparer.Equals(keys[i], key)) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Each call builds a new view object; it reads the owner's fields live, so it reflects later
    /// changes.
    /// </summary>
    internal InsertionOrderedDictionary<T0, T1>.OrderedKeyCollection GetKeyCollection() {
        return new InsertionOrderedDictionary<T0, T1>.OrderedKeyCollection(this);
    }

    /// <summary>
    /// After the hash removal succeeds, the first matching list entry is removed; keys are unique,
    /// so one removal suffices.
    /// </summary>
    public bool Remove(T0 key) {
        if (dictionary.Remove(key)) {
            for (int count = keys.Count, i = 0; i < count; i++) {
                if (dictionary.Comparer.Equals(keys[i], key)) {
                    keys.RemoveAt(i);
                    break;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// An bad index throws from keys[index] before the dictionary is touched, so nothing is
    /// half-removed.
    /// </summary>
    public void RemoveAt(int index) {
        T0 key = keys[index];
        dictionary.Remove(key);
        keys.RemoveAt(index);
    }

    public bool TryGetValue(T0 key, out T1 value) {
        return dictionary.TryGetValue(key, out value);
    }

    internal InsertionOrderedDictionary<T0, T1>.OrderedValueCollection GetValueCollection() {
        return new InsertionOrderedDictionary<T0, T1>.OrderedValueCollection(this);
    }

    /// <summary>
    /// Replaces only the value at that position; the key and its place in the order stay the same.
    /// </summary>
    internal T1 this[int index] { 
        get {
            return dictionary[keys[index]];
        } 
        set {
            dictionary[keys[index]] = value;
        } 
    }

    public T1 this[T0 key] {
        get {
            return dictionary[key];
        }
        // A new key is appended at the end; an existing key keeps its current position and only
        // gets a new value.
        set {
            if (!dictionary.ContainsKey(key)) {
                keys.Add(key);
            }
            dictionary[key] = value;
        }
    }

    public void Clear() {
        dictionary.Clear();
        keys.Clear();
    }

    public int Count {
        get {
            return dictionary.Count;
        }
    }

    /// <summary>
    /// Walks the key list, so pairs come out in stored order; changing the list during enumeration
    /// makes its enumerator throw.
    /// </summary>
    public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<T0, T1>> GetEnumerator() {
        foreach (T0 key in keys) {
            yield return new System.Collections.Generic.KeyValuePair<T0, T1>(key, dictionary[key]);
        }
    }

    /// <summary>
    /// Matches only when both parts agree: the key via the dictionary, the value via object.Equals,
    /// then returns the key's position.
    /// </summary>
    int System.Collections.Generic.IList<System.Collections.Generic.KeyValuePair<T0, T1>>.IndexOf(System.Collections.Generic.KeyValuePair<T0, T1> item) {
        T1 value;
        if (!dictionary.TryGetValue(item.Key, out value)) {
            return -1;
        }
        if (!object.Equals(item.Value, value)) {
            return -1;
        }
        for (int count = keys.Count, i = 0; i < count; i++) {
            if (dictionary.Comparer.Equals(keys[i], item.Key)) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same rules as InsertAt, taking key and value from the pair.
    /// </summary>
    void System.Collections.Generic.IList<System.Collections.Generic.KeyValuePair<T0, T1>>.Insert(int index, System.Collections.Generic.KeyValuePair<T0, T1> item) {
        if (index < 0 || index > dictionary.Count) {
            ThrowHelper2.ThrowOutOfRange(StringDecoder2.GetString(1580710985), StringDecoder2.GetString(1579502297));
        }
        dictionary.Add(item.Key, item.Value);
        keys.Insert(index, item.Key);
    }

    System.Collections.Generic.KeyValuePair<T0, T1> System.Collections.Generic.IList<System.Collections.Generic.KeyValuePair<T0, T1>>.this[int index] { 
        get {
            T0 key = keys[index];
            T1 value = dictionary[key];
            return new System.Collections.Generic.KeyValuePair<T0, T1>(key, value);
        } 
        // Writing a pair at a position either updates the value or swaps in a new key at that same
        // position.
        set {
            T0 key = keys[index];
            // Same key under the comparer means only the value changes; order is untouched.
            if (dictionary.Comparer.Equals(key, value.Key)) {
                dictionary[value.Key] = value.Value;
                return;
            }
            // Adding first makes a key already present elsewhere throw before the old key is
            // removed, so nothing changes. Example: keys [a,b], setting index 0 to (c,x) gives
            // [c,b].
            dictionary.Add(value.Key, value.Value);
            dictionary.Remove(key);
            keys[index] = value.Key;
        } 
    }

    System.Collections.Generic.ICollection<T0> System.Collections.Generic.IDictionary<T0, T1>.Keys {
        get {
            return GetKeyCollection();
        }
    }

    System.Collections.Generic.ICollection<T1> System.Collections.Generic.IDictionary<T0, T1>.Values {
        get {
            return GetValueCollection();
        }
    }

    void System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>.Add(System.Collections.Generic.KeyValuePair<T0, T1> item) {
        dictionary.Add(item.Key, item.Value);
        keys.Add(item.Key);
    }

    bool System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>.Contains(System.Collections.Generic.KeyValuePair<T0, T1> item) {
        T1 value;
        if (!dictionary.TryGetValue(item.Key, out value)) {
            return false;
        }
        return object.Equals(value, item.Value);
    }

    /// <summary>
    /// Copies pairs in stored order, after checking the array, the start index and the room left.
    /// </summary>
    void System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>.CopyTo(System.Collections.Generic.KeyValuePair<T0, T1>[] array, int arrayIndex) {
        if (array == null) {
            ThrowHelper2.ThrowArgumentNull(StringDecoder2.GetString(1580471055));
            return;
        }
        if (arrayIndex < 0) {
            ThrowHelper2.ThrowOutOfRange(StringDecoder2.GetString(1579502160), string.Format(System.Globalization.CultureInfo.CurrentCulture, StringDecoder2.GetString(1579502179), 0));
        }
        // Example: 3 entries, array length 5, arrayIndex 3 leaves room for 2, so 3 > 2 throws.
        if (dictionary.Count > array.Length - arrayIndex) {
            ThrowHelper2.ThrowArgumentNamed(StringDecoder2.GetString(1579502096), StringDecoder2.GetString(1580471055));
        }
        foreach (T0 key in keys) {
            T1 value = dictionary[key];
            array[arrayIndex] = new System.Collections.Generic.KeyValuePair<T0, T1>(key, value);
            arrayIndex++;
        }
    }

    bool System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>.IsReadOnly {
        get {
            return false;
        }
    }

    /// <summary>
    /// Removes only when the stored value also equals the given one under object.Equals; a key
    /// match alone returns false.
    /// </summary>
    bool System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>.Remove(System.Collections.Generic.KeyValuePair<T0, T1> item) {
        T1 value;
        if (!dictionary.TryGetValue(item.Key, out value)) {
            return false;
        }
        if (!object.Equals(item.Value, value)) {
            return false;
        }
        dictionary.Remove(item.Key);
        for (int count = keys.Count, i = 0; i < count; i++) {
            if (dictionary.Comparer.Equals(keys[i], item.Key)) {
                keys.RemoveAt(i);
                break;
            }
        }
        return true;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    /// <summary>
    /// Read-only view over the owner's keys in stored order; it keeps no copy, so owner changes
    /// show through.
    /// </summary>
    internal sealed class OrderedKeyCollection : System.Collections.Generic.ICollection<T0>, System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable {
        private readonly InsertionOrderedDictionary<T0, T1> owner;

        public OrderedKeyCollection(InsertionOrderedDictionary<T0, T1> owner) {
            this.owner = owner;
        }

        /// <summary>
        /// Delegates to List.CopyTo, which does its own argument checks.
        /// </summary>
        public void CopyTo(T0[] array, int arrayIndex) {
            owner.keys.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Reads the dictionary count, which equals the key list length while the two stay in step.
        /// </summary>
        public int Count {
            get {
                return owner.dictionary.Count;
            }
        }

        public System.Collections.Generic.IEnumerator<T0> GetEnumerator() {
            return owner.keys.GetEnumerator();
        }

        /// <summary>
        /// Uses the hash lookup rather than scanning the ordered list.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        bool System.Collections.Generic.ICollection<T0>.Contains(T0 item) {
            return owner.dictionary.ContainsKey(item);
        }

        /// <summary>
        /// Every mutating member of this view throws, matching IsReadOnly returning true.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Collections.Generic.ICollection<T0>.Add(T0 item) {
            ThrowHelper2.ThrowNotSupported(StringDecoder2.GetString(1579502500));
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Collections.Generic.ICollection<T0>.Clear() {
            ThrowHelper2.ThrowNotSupported(StringDecoder2.GetString(1579502500));
        }

        bool System.Collections.Generic.ICollection<T0>.IsReadOnly {
            get {
                return true;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        bool System.Collections.Generic.ICollection<T0>.Remove(T0 item) {
            ThrowHelper2.ThrowNotSupported(StringDecoder2.GetString(1579502500));
            return false;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Read-only view yielding values in key order by looking each key up in the owner's
    /// dictionary.
    /// </summary>
    internal sealed class OrderedValueCollection : System.Collections.Generic.ICollection<T1>, System.Collections.Generic.IEnumerable<T1>, System.Collections.IEnumerable {
        private readonly InsertionOrderedDictionary<T0, T1> owner;

        public OrderedValueCollection(InsertionOrderedDictionary<T0, T1> owner) {
            this.owner = owner;
        }

        public void CopyTo(T1[] array, int arrayIndex) {
            // Unlike the pair copy, this path has no separate null check on the array.
            if (arrayIndex < 0) {
                ThrowHelper2.ThrowOutOfRange(StringDecoder2.GetString(1579502160), string.Format(System.Globalization.CultureInfo.InvariantCulture, StringDecoder2.GetString(1579502179), 0));
            }
            // Same room check as the pair copy: entries must fit between arrayIndex and the
            // array's end.
            if (owner.dictionary.Count > array.Length - arrayIndex) {
                ThrowHelper2.ThrowArgumentNamed(StringDecoder2.GetString(1579502096), StringDecoder2.GetString(1580471055));
            }
            foreach (T0 key in owner.keys) {
                T1 value = owner.dictionary[key];
                array[arrayIndex] = value;
                arrayIndex++;
            }
        }

        public int Count {
            get {
                return owner.dictionary.Count;
            }
        }

        /// <summary>
        /// Each step does one hash lookup for the next key in order.
        /// </summary>
        public System.Collections.Generic.IEnumerator<T1> GetEnumerator() {
            foreach (T0 key in owner.keys) {
                yield return owner.dictionary[key];
            }
        }

        /// <summary>
        /// ContainsValue compares against every stored value, so this costs time linear in the
        /// count.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        bool System.Collections.Generic.ICollection<T1>.Contains(T1 item) {
            return owner.dictionary.ContainsValue(item);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Collections.Generic.ICollection<T1>.Add(T1 item) {
            ThrowHelper2.ThrowNotSupported(StringDecoder2.GetString(1579502500));
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Collections.Generic.ICollection<T1>.Clear() {
            ThrowHelper2.ThrowNotSupported(StringDecoder2.GetString(1579502500));
        }

        bool System.Collections.Generic.ICollection<T1>.IsReadOnly {
            get {
                return true;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        bool System.Collections.Generic.ICollection<T1>.Remove(T1 item) {
            ThrowHelper2.ThrowNotSupported(StringDecoder2.GetString(1579502500));
            return false;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}

/// <summary>
/// Holds two independent lists created with the object; nothing here links their contents.
/// </summary>
internal sealed class ItemLists2 {
    private System.Collections.Generic.List<ItemStore> itemStores = new System.Collections.Generic.List<ItemStore>();

    private System.Collections.Generic.List<ModelGroup> modelGroups = new System.Collections.Generic.List<ModelGroup>();

    public ItemLists2() {
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by the caller are seen by every later
    /// caller.
    /// </summary>
    public System.Collections.Generic.List<ItemStore> GetDueItems() {
        return itemStores;
    }

    /// <summary>
    /// Also returns the live list, never a copy.
    /// </summary>
    public System.Collections.Generic.List<ModelGroup> GetGoyItems() {
        return modelGroups;
    }
}
