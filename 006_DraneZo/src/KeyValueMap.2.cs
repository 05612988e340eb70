/*
 * Hash map from AttributeName2 keys to values, using chained buckets. The chains are int links
 * stored inside a node array. The bucket is chosen by masking key.dlqy with the bucket count,
 * which is always a power of two, and keys are compared by dlqx. Bucket heads hold a slot index
 * plus one, so zero marks an empty bucket. Removed slots are threaded into a free list that AddKey
 * reuses before it appends. Growing doubles the node array and relinks every live node. The
 * enumerator walks the slots in order and skips free ones.
 */
#nullable enable

internal sealed class KeyValueMap<T0> : IIndexedList<global::System.Collections.Generic.KeyValuePair<AttributeName2, T0>>, global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<AttributeName2, T0>>
{
    private global::System.Int32 count;
    /// <summary>
    /// Each entry is a 1-based index into slots, and 0 means the bucket is empty. The array length
    /// must stay a power of two for the mask to work.
    /// </summary>
    private global::System.Int32[] bucketHeads;
    private KeyValueMap<T0>.Node[] slots;
    /// <summary>
    /// The value -1 means there are no free slots. Otherwise it heads a chain whose links are
    /// stored as -3 - nextFree, so every free node has next &lt;= -2, while live nodes have next
    /// &gt;= -1.
    /// </summary>
    private global::System.Int32 freeIndex = -1;
    public KeyValueMap()
    {
        // Shared one-element arrays. Lookups on them find head 0, that is index -1, and stop at
        // once. AddKey grows away from them before writing, because entries.Length == 1.
        bucketHeads = KeyValueMap<T0>.SizeHelper.EmptyBuckets;
        slots = KeyValueMap<T0>.EmptySlots;
    }

    public KeyValueMap(global::System.Int32 capacity)
    {
        // The capacity is clamped to at least 2, then rounded up: 5 becomes 8.
        if (capacity < 2) capacity = 2;
        capacity = KeyValueMap<T0>.SizeHelper.RoundUpToPowerOfTwo(capacity);
        bucketHeads = new global::System.Int32[capacity];
        slots = new KeyValueMap<T0>.Node[capacity];
        FillSlots();
    }

    private static readonly KeyValueMap<T0>.Node[] EmptySlots = new KeyValueMap<T0>.Node[1];
    private void FillSlots()
    {
        for (global::System.Int32 i = 0; i < slots.Length; i++)
        {
            slots[i] = new KeyValueMap<T0>.Node();
        }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public global::System.Int32 GetCount()
    {
        KeyValueMap<T0> self = this;
        return self.count;
    }

    public void Clear()
    {
        count = 0;
        freeIndex = -1;
        // Clearing returns to the shared empty arrays instead of wiping the slots; the next AddKey
        // reallocates.
        bucketHeads = KeyValueMap<T0>.SizeHelper.EmptyBuckets;
        slots = KeyValueMap<T0>.EmptySlots;
    }

    public global::System.Boolean ContainsKey(AttributeName2 key)
    {
        KeyValueMap<T0>.Node[] entries = slots;
        // The index is compared as uint, so the chain terminator -1 becomes a huge value and ends
        // the loop. This is also how an empty bucket (head 0) ends the loop at once.
        for (var entryIndex = bucketHeads[key.dlqy & (bucketHeads.Length - 1)] - 1; (global::System.UInt32)entryIndex < (global::System.UInt32)entries.Length; entryIndex = entries[entryIndex].next)
        {
            if (key.dlqx == entries[entryIndex].key.dlqx)
            {
                return true;
            }
        }
        return false;
    }

    public global::System.Boolean TryGetValue(AttributeName2 key, out T0 value)
    {
        KeyValueMap<T0>.Node[] entries = slots;
        for (var entryIndex = bucketHeads[key.dlqy & (bucketHeads.Length - 1)] - 1; (global::System.UInt32)entryIndex < (global::System.UInt32)entries.Length; entryIndex = entries[entryIndex].next)
        {
            if (key.dlqx == entries[entryIndex].key.dlqx)
            {
                value = entries[entryIndex].value;
                return true;
            }
        }
        value = default;
        return false;
    }

    public global::System.Boolean Remove(AttributeName2 key)
    {
        global::System.Int32 _entryIndex;
        KeyValueMap<T0>.Node[] entries = slots;
        KeyValueMap<T0>.Node _entry;
        global::System.Int32 _lastIndex;

        // Removal walks the chain while remembering the previous live index, so the node can be
        // unlinked from either its predecessor or the bucket head.
        var bucket_index = key.dlqy & (bucketHeads.Length - 1);
        _entryIndex = bucketHeads[bucket_index] - 1;
        _lastIndex = -1;
        while (_entryIndex != -1)
        {
            _entry = entries[_entryIndex];
            // Here the match uses the == operator on AttributeName2, while the other lookups
            // compare dlqx.
            if (_entry.key == key)
            {

                if (_lastIndex != -1)
                    entries[_lastIndex].next = _entry.next;
                else
                    bucketHeads[bucket_index] = _entry.next + 1;

                entries[_entryIndex] = new KeyValueMap<T0>.Node();
                // Example: the first removal with freeIndex -1 stores -2, and a later removal with
                // freeIndex 5 stores -8. AddKey decodes these with -3 - next.
                entries[_entryIndex].next = -3 - freeIndex;
                freeIndex = _entryIndex;
                count--;
                return true;
            }
            _lastIndex = _entryIndex;
            _entryIndex = _entry.next;
        }
        return false;
    }

    public void Update<TState>(AttributeName2 key, global::System.Func<T0, TState, T0> update, TState state)
    {
        // GetOrAdd ensures the key exists. Node is a class, so assigning to the found node's value
        // updates the map.
        GetOrAdd(key);
        var node = FindNode(key);
        node.value = update(node.value, state);
    }

    public T0 GetOrAdd(AttributeName2 key)
    {
        var entries = slots;
        var bucket_index = key.dlqy & (bucketHeads.Length - 1);
        for (var entryIndex = bucketHeads[bucket_index] - 1; (global::System.UInt32)entryIndex < (global::System.UInt32)entries.Length; entryIndex = entries[entryIndex].next)
        {
            if (key.dlqx == entries[entryIndex].key.dlqx)
            {
                return entries[entryIndex].value;
            }
        }
        return AddKey(key, bucket_index);
    }

    public global::System.Boolean TryAdd(AttributeName2 key, T0 value)
    {
        var entries = slots;
        var bucket_index = key.dlqy & (bucketHeads.Length - 1);
        for (var entryIndex = bucketHeads[bucket_index] - 1; (global::System.UInt32)entryIndex < (global::System.UInt32)entries.Length; entryIndex = entries[entryIndex].next)
        {
            if (key.dlqx == entries[entryIndex].key.dlqx)
            {
                return false;
            }
        }
        AddKey(key, bucket_index);
        SetValue(key, value);
        return true;
    }

    public void Set(AttributeName2 key, T0 value)
    {
        // The node is added without checking for an existing key. SetValue then writes to the
        // first match in the chain, which is the node AddKey just pushed to the head.
        AddKey(key, key.dlqy & (bucketHeads.Length - 1));
        SetValue(key, value);
    }

    [global::System.Runtime.CompilerServices.IndexerName("Item")]
    internal T0 this[AttributeName2 key]
    {
        get
        {
            // Reading a missing key adds it and returns default(T0).
            return GetOrAdd(key);
        }
        set
        {
            SetValue(key, value);
        }
    }

    private void SetValue(AttributeName2 key, T0 value)
    {
        GetOrAdd(key);
        var entry = FindNode(key);
        entry.value = value;
    }

    private KeyValueMap<T0>.Node FindNode(AttributeName2 key)
    {
        var entries = slots;
        var bucket_index = key.dlqy & (bucketHeads.Length - 1);
        for (var entryIndex = bucketHeads[bucket_index] - 1;
            (uint)entryIndex < (uint)entries.Length;
            entryIndex = entries[entryIndex].next)
        {
            if (key.dlqx == entries[entryIndex].key.dlqx)
            {
                return entries[entryIndex];
            }
        }
        // Callers run GetOrAdd first, so the key is always present when this is reached from
        // SetValue or Update.
        throw new global::System.Exception("internal error: tuple add");
    }

    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private T0 AddKey(AttributeName2 key, global::System.Int32 bucketIndex)
    {
        KeyValueMap<T0>.Node[] entries = slots;
        global::System.Int32 _entryIndex;
        if (freeIndex != -1)
        {
            // The slot is taken from the free list. Its stored link -3 - next gives the next free
            // slot, for example -2 decodes to -1, which ends the list.
            _entryIndex = freeIndex;
            freeIndex = -3 - entries[freeIndex].next;
        }
        else
        {
            // The array is grown when it is full or still the shared one-element array. The bucket
            // index must be recomputed because the mask changed with the bucket array length.
            if (count == entries.Length || entries.Length == 1)
            {
                entries = Grow();
                bucketIndex = key.dlqy & (bucketHeads.Length - 1);
            }
            // With no free slots, slots 0..count-1 are all live, so count is the next unused slot.
            _entryIndex = count;
        }
        // Slots added by Grow beyond the copied range are null and are created here on first use.
        if (entries[_entryIndex] == null) entries[_entryIndex] = new KeyValueMap<T0>.Node();
        entries[_entryIndex].key = key;
        // The new node is pushed at the head of its bucket chain.
        entries[_entryIndex].next = bucketHeads[bucketIndex] - 1;
        bucketHeads[bucketIndex] = _entryIndex + 1;
        count++;
        // Returns the value of a new or reset node, which is default(T0).
        return entries[_entryIndex].value;
    }

    private KeyValueMap<T0>.Node[] Grow()
    {
        // Grow is reached only when freeIndex is -1, so the first count slots are all live and are
        // the only ones copied.
        global::System.Int32 index = count;

        // Doubling starts from the shared one-element array, so the first growth gives 2 slots.
        // The check rejects sizes past int.MaxValue.
        global::System.UInt32 _capacity = (global::System.UInt32)slots.Length * 2;
        if (_capacity > int.MaxValue)
            throw new global::System.InvalidOperationException("Capacity overflow");

        var _entries = new KeyValueMap<T0>.Node[_capacity];
        global::System.Array.Copy(slots, 0, _entries, 0, index);

        var _buckets = new global::System.Int32[_entries.Length];
        // Walking from count-1 down to 0 rebuilds every chain against the larger mask. Node
        // objects are shared with the old array, so only their next links change.
        while (index-- > 0)
        {
            var _bucket_index = _entries[index].key.dlqy & (_buckets.Length - 1);
            _entries[index].next = _buckets[_bucket_index] - 1;
            _buckets[_bucket_index] = index + 1;
        }
        bucketHeads = _buckets;
        slots = _entries;
        return _entries;
    }

    public KeyValueMap<T0>.Enumerator2 GetStructEnumerator()
    {
        KeyValueMap<T0> self = this;
        return new KeyValueMap<T0>.Enumerator2(self);
    }

    global::System.Collections.Generic.IEnumerator<global::System.Collections.Generic.KeyValuePair<AttributeName2, T0>> global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<AttributeName2, T0>>.GetEnumerator()
    {
        KeyValueMap<T0> self = this;
        return new KeyValueMap<T0>.Enumerator2(self);
    }

    global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
    {
        KeyValueMap<T0> self = this;
        return new KeyValueMap<T0>.Enumerator2(self);
    }

    internal struct Enumerator2 : global::System.Collections.Generic.IEnumerator<global::System.Collections.Generic.KeyValuePair<AttributeName2, T0>>
    {
        private readonly KeyValueMap<T0> map;
        private global::System.Int32 position;
        private global::System.Int32 remaining;
        private global::System.Collections.Generic.KeyValuePair<AttributeName2, T0> current;

        internal Enumerator2(KeyValueMap<T0> owner)
        {
            map = owner;
            position = 0;
            // The number of live entries bounds the scan, so slots past the last live one are
            // never read.
            remaining = map.count;
            current = default;
        }

        public global::System.Boolean MoveNext()
        {
            if (remaining == 0)
            {
                current = default;
                return false;
            }
            remaining--;
            // The loop skips slots that are on the free list, which have next <= -2.
            while (map.slots[position].next < -1)
            {
                position++;
            }
            var key = map.slots[position].key;
            var val = map.slots[position].value;
            current = new global::System.Collections.Generic.KeyValuePair<AttributeName2, T0>(key, val);
            position++;
            return true;
        }

        public global::System.Collections.Generic.KeyValuePair<AttributeName2, T0> Current
        {
            get
            {
                KeyValueMap<T0>.Enumerator2 self = this;
                return self.current;
            }
        }
        object global::System.Collections.IEnumerator.Current
        {
            get
            {
                KeyValueMap<T0>.Enumerator2 self = this;
                return self.current;
            }
        }

        void global::System.Collections.IEnumerator.Reset()
        {
            position = 0;
            remaining = map.count;
            current = default;
        }
        public void Dispose()
        {
        }
    }
    internal sealed class ArrayExporter<T1>
    {
        private readonly KeyValueMap<T1> underlying;

        public ArrayExporter(KeyValueMap<T1> source)
        {
            underlying = source;
            // The null check runs after the field is assigned, and a null source throws before the
            // object can be used.
            if (underlying == null)
            {
                throw new global::System.ArgumentNullException("underlying");
            }
        }

        public global::System.Collections.Generic.KeyValuePair<AttributeName2, T1>[] ToArray()
        {
            KeyValueMap<T0>.ArrayExporter<T1> self = this;
            // The copy goes through the map's IEnumerable implementation, so it follows
            // Enumerator2's slot order.
            return global::System.Linq.Enumerable.ToArray(self.underlying);
        }
    }

    internal static class SizeHelper
    {
        internal static readonly global::System.Int32[] EmptyBuckets = new global::System.Int32[1];
        internal static global::System.Int32 RoundUpToPowerOfTwo(global::System.Int32 value)
        {
            // A value with a single bit set is already a power of two and is returned as is.
            // Otherwise doubling from 2 gives the first power at or above the value, for example 5
            // becomes 8.
            if ((value & (value - 1)) == 0)
            {
                return value;
            }

            global::System.Int32 result = 2;
            while (result < value)
            {
                result <<= 1;
            }
            return result;
        }
    }
    private sealed class Node
    {
        public AttributeName2 key;
        public T0 value;
        /// <summary>
        /// The value -1 ends a bucket chain, a value &gt;= 0 is the next slot index, and a value
        /// &lt;= -2 is a free-list link.
        /// </summary>
        public int next;
    }
}
