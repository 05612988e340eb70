/*
 * Keeps a Hashtable for lookups beside an ArrayList of keys in insertion order, so enumeration,
 * CopyTo and the Keys and Values views follow the order keys were first added. Every mutating call
 * updates both stores together and bumps a version counter. The views are live wrappers over the
 * owner, and each OrderedEnumerator captures the version and reads the shared key list directly,
 * so changing the table during enumeration makes the next MoveNext or Reset throw.
 */
using System;
using System.Collections;

internal sealed partial class OrderedHashtable : IDictionary, ICollection, IEnumerable
{
    /// <summary>
    /// Incremented by every indexer set, Add, Remove and Clear, including a Remove of an absent
    /// key; enumerators compare against it.
    /// </summary>
    private int version;

    private Hashtable table = new Hashtable();

    /// <summary>
    /// Holds each key once, in first-insertion order; its length matches table.Count as long as
    /// changes go through this class.
    /// </summary>
    private ArrayList keyList = new ArrayList();

    /// <summary>
    /// A negative capacity falls back to default-sized stores instead of the exception the sized
    /// constructors would throw; otherwise both stores are presized alike.
    /// </summary>
    public OrderedHashtable(int capacity)
    {
        if (capacity < 0)
        {
            table = new Hashtable();
            keyList = new ArrayList();
        }
        else
        {
            table = new Hashtable(capacity);
            keyList = new ArrayList(capacity);
        }
        version = 0;
    }

    public bool IsReadOnly
    {
        get
        {
            return table.IsReadOnly;
        }
    }

    public IDictionaryEnumerator GetEnumerator()
    {
        return new OrderedEnumerator(this, OrderedEnumerator.EnumerationMode.Entries);
    }

    public object this[object key]
    {
        get
        {
            return table[key];
        }
        set
        {
            // Contains is checked before the write so that overwriting an existing key keeps its
            // original position; only a new key is appended to the order.
            bool isNew = !table.Contains(key);
            table[key] = value;
            if (isNew)
            {
                keyList.Add(key);
            }
            version++;
        }
    }

    /// <summary>
    /// Both removals do nothing for a missing key; ArrayList.Remove finds the key by Equals and
    /// drops its first occurrence, which is its only one.
    /// </summary>
    public void Remove(object key)
    {
        table.Remove(key);
        keyList.Remove(key);
        version++;
    }

    public bool Contains(object key)
    {
        return table.Contains(key);
    }

    public void Clear()
    {
        table.Clear();
        keyList.Clear();
        version++;
    }

    public ICollection Values
    {
        get
        {
            return new ValueCollection(this);
        }
    }

    /// <summary>
    /// Hashtable.Add throws on a duplicate key before the key list is touched, so a failed Add
    /// leaves both stores and the version unchanged.
    /// </summary>
    public void Add(object key, object value)
    {
        table.Add(key, value);
        keyList.Add(key);
        version++;
    }

    public ICollection Keys
    {
        get
        {
            return new KeyCollection2(this);
        }
    }

    public bool IsFixedSize
    {
        get
        {
            return table.IsFixedSize;
        }
    }

    public bool IsSynchronized
    {
        get
        {
            return table.IsSynchronized;
        }
    }

    public int Count
    {
        get
        {
            return table.Count;
        }
    }

    /// <summary>
    /// Writes DictionaryEntry values in insertion order starting at index; the array needs room for
    /// Count items, and SetValue throws if its element type cannot hold a DictionaryEntry.
    /// </summary>
    public void CopyTo(Array array, int index)
    {
        int count = keyList.Count;
        int i = 0;
        while (i < count)
        {
            DictionaryEntry entry = new DictionaryEntry(keyList[i], table[keyList[i]]);
            array.SetValue(entry, index++);
            i++;
        }
    }

    public object SyncRoot
    {
        get
        {
            return table.SyncRoot;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return new OrderedEnumerator(this, OrderedEnumerator.EnumerationMode.Entries);
    }

    private void CopyKeysTo(Array array, int index)
    {
        int count = keyList.Count;
        int i = 0;
        while (i < count)
        {
            array.SetValue(keyList[i], index++);
            i++;
        }
    }

    private void CopyValuesTo(Array array, int index)
    {
        int count = keyList.Count;
        int i = 0;
        while (i < count)
        {
            array.SetValue(table[keyList[i]], index++);
            i++;
        }
    }

    /// <summary>
    /// A live view of the keys that keeps only the owner, so Count, CopyTo and enumeration reflect
    /// the table at the moment they are called.
    /// </summary>
    private sealed class KeyCollection2 : ICollection, IEnumerable
    {
        private OrderedHashtable owner;

        internal KeyCollection2(OrderedHashtable owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Lists the keys in order inside brackets with a decoded separator between them; an empty
        /// table gives "[]".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append('[');
            ArrayList arrayList = owner.keyList;
            for (int i = 0; i < arrayList.Count; i++)
            {
                if (i > 0)
                {
                    stringBuilder.Append(StringDecoder.Decode(-1297773038));
                }
                stringBuilder.Append(arrayList[i]);
            }
            stringBuilder.Append(']');
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Two views are equal when their owners hold the same keys in the same order; a key
        /// matches by reference first and by Equals otherwise, so two views of one table are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            KeyCollection2 other = obj as KeyCollection2;
            if (other == null)
            {
                return false;
            }
            if (Count == 0 && other.Count == 0)
            {
                return true;
            }
            if (Count != other.Count)
            {
                return false;
            }
            for (int i = 0; i < Count; i++)
            {
                if (owner.keyList[i] != other.owner.keyList[i] && !owner.keyList[i].Equals(other.owner.keyList[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            // The hash comes from the keys in order, so views that compare equal hash alike.
            int hash = 0;
            for (int i = 0; i < owner.keyList.Count; i++)
            {
                hash = unchecked(hash * 31 + owner.keyList[i].GetHashCode());
            }
            return hash;
        }

        public bool IsSynchronized
        {
            get
            {
                return owner.IsSynchronized;
            }
        }

        public int Count
        {
            get
            {
                return owner.Count;
            }
        }

        public void CopyTo(Array array, int index)
        {
            owner.CopyKeysTo(array, index);
        }

        public object SyncRoot
        {
            get
            {
                return owner.SyncRoot;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new OrderedEnumerator(owner, OrderedEnumerator.EnumerationMode.Keys);
        }
    }

    /// <summary>
    /// Follows the same live-view pattern as the key view, but yields values in key order.
    /// </summary>
    private sealed class ValueCollection : ICollection, IEnumerable
    {
        private OrderedHashtable owner;

        internal ValueCollection(OrderedHashtable owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Null values are replaced by a decoded placeholder string, and items are joined by the
        /// same separator as the key view.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append('[');
            IEnumerator enumerator = new OrderedEnumerator(owner, OrderedEnumerator.EnumerationMode.Values);
            if (enumerator.MoveNext())
            {
                stringBuilder.Append(enumerator.Current ?? StringDecoder.Decode(-1297769405));
                while (enumerator.MoveNext())
                {
                    stringBuilder.Append(StringDecoder.Decode(-1297773038));
                    stringBuilder.Append(enumerator.Current ?? StringDecoder.Decode(-1297769405));
                }
            }
            stringBuilder.Append(']');
            return stringBuilder.ToString();
        }

        public bool IsSynchronized
        {
            get
            {
                return owner.IsSynchronized;
            }
        }

        public int Count
        {
            get
            {
                return owner.Count;
            }
        }

        public void CopyTo(Array array, int index)
        {
            owner.CopyValuesTo(array, index);
        }

        public object SyncRoot
        {
            get
            {
                return owner.SyncRoot;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new OrderedEnumerator(owner, OrderedEnumerator.EnumerationMode.Values);
        }
    }

    private sealed partial class OrderedEnumerator : IDictionaryEnumerator, IEnumerator
    {
        private OrderedHashtable owner;

        private ArrayList keys;

        private EnumerationMode mode;

        private int index;

        private int version;

        private object currentKey;

        private object currentValue;

        internal OrderedEnumerator()
        {
            index = 0;
            currentKey = null;
            currentValue = null;
        }

        /// <summary>
        /// The key list is shared, not copied; the version captured here is what stops reading it
        /// after the owner changes.
        /// </summary>
        internal OrderedEnumerator(OrderedHashtable owner, EnumerationMode mode)
        {
            this.owner = owner;
            this.mode = mode;
            version = owner.version;
            keys = owner.keyList;
            index = 0;
            currentKey = null;
            currentValue = null;
        }

        /// <summary>
        /// A null current key means no item is positioned: before the first MoveNext, after Reset,
        /// or after MoveNext has returned false, so Key, Value, Entry and Current all throw then.
        /// </summary>
        public object Key
        {
            get
            {
                if (currentKey == null)
                {
                    throw new InvalidOperationException(StringDecoder.Decode(-1297769384));
                }
                return currentKey;
            }
        }

        public object Value
        {
            get
            {
                if (currentKey == null)
                {
                    throw new InvalidOperationException(StringDecoder.Decode(-1297769384));
                }
                return currentValue;
            }
        }

        public DictionaryEntry Entry
        {
            get
            {
                if (currentKey == null)
                {
                    throw new InvalidOperationException(StringDecoder.Decode(-1297769384));
                }
                return new DictionaryEntry(currentKey, currentValue);
            }
        }

        /// <summary>
        /// Reset also demands an unchanged owner, so an enumerator cannot be reused after a
        /// mutation.
        /// </summary>
        public void Reset()
        {
            if (version != owner.version)
            {
                throw new InvalidOperationException(StringDecoder.Decode(-1297769442));
            }
            index = 0;
            currentKey = null;
            currentValue = null;
        }

        /// <summary>
        /// The mode picks what is returned: the key, the value, or for Entries a new
        /// DictionaryEntry, as used by the owner's own GetEnumerator.
        /// </summary>
        public object Current
        {
            get
            {
                if (currentKey == null)
                {
                    throw new InvalidOperationException(StringDecoder.Decode(-1297769384));
                }
                if (mode == EnumerationMode.Keys)
                {
                    return currentKey;
                }
                if (mode == EnumerationMode.Values)
                {
                    return currentValue;
                }
                return new DictionaryEntry(currentKey, currentValue);
            }
        }

        /// <summary>
        /// Each step reads the next key from the shared list and fetches its value from the owner;
        /// for keys [a, b] the third call clears the current key and returns false, and later calls
        /// keep returning false unless the version has moved.
        /// </summary>
        public bool MoveNext()
        {
            if (version != owner.version)
            {
                throw new InvalidOperationException(StringDecoder.Decode(-1297769442));
            }
            if (index < keys.Count)
            {
                currentKey = keys[index];
                currentValue = owner[currentKey];
                index++;
                return true;
            }
            currentKey = null;
            return false;
        }
    }
}
