/*
 * A hash map keyed by CachedString that chains colliding entries through index links in an entry
 * array. Buckets hold entry index plus one. Sizes stay powers of two, so a key's bucket is its
 * hash masked with length minus one. Removed slots form a free list, encoded in negative Next
 * values, that AddEntry reuses before growing. GetOrAdd, the indexer getter, SetValue and Update
 * insert a missing key with default(T0). ContainsKey and TryGetValue only look.
 */
using System.Linq;

internal sealed class KeyValueMap2<T0> : System.Collections.Generic.IReadOnlyCollection<System.Collections.Generic.KeyValuePair<CachedString, T0>>
{
    private int count; // number of entries
    /// <summary>
    /// Zero marks an empty bucket. Lookups subtract one, and the resulting -1 fails the unsigned
    /// bound check, ending the chain walk.
    /// </summary>
    private int[] buckets; // hash to entry: 1-based
    private Entry[] entries;
    /// <summary>
    /// Head of the free list, or -1 when empty. Each free slot's Next holds -3 minus the previous
    /// head.
    /// </summary>
    private int freeList = -1;
    public KeyValueMap2()
    {
        // With the shared one-slot arrays every lookup misses, and the first AddEntry sees length
        // 1 and resizes to two slots.
        buckets = CapacityHelper.EmptyBuckets;
        entries = EmptyEntries;
    }
    public KeyValueMap2(int capacity)
    {
        // For example, 5 rounds up to 8, and a hash of 13 then lands in bucket 13 & 7 = 5.
        if (capacity < 2)
        {
            capacity = 2;
        }
        capacity = CapacityHelper.RoundUpToPowerOf2(capacity);
        buckets = new int[capacity];
        entries = new Entry[capacity];
        InitializeEntries();
    }
    private static readonly Entry[] EmptyEntries = new Entry[1];
    private void InitializeEntries()
    {
        for (int i = 0; i < entries.Length; i++)
        {
            entries[i] = new Entry();
        }
    }
    public int Count
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] get => count;
    }
    /// <summary>
    /// Swaps back to the shared empty arrays, so the next add allocates again.
    /// </summary>
    public void Clear()
    {
        count = 0;
        freeList = -1;
        buckets = CapacityHelper.EmptyBuckets;
        entries = EmptyEntries;
    }
    public bool ContainsKey(CachedString key)
    {
        Entry[] localEntries = entries;
        for (int i = buckets[key.HashCode & buckets.Length - 1] - 1; (uint)i < (uint)localEntries.Length; i = localEntries[i].Next)
        {
            if (key.Value == localEntries[i].Key.Value)
            {
                return true;
            }
        }
        return false;
    }
    public bool TryGetValue(CachedString key, out T0 value)
    {
        Entry[] localEntries = entries;
        for (int i = buckets[key.HashCode & buckets.Length - 1] - 1; (uint)i < (uint)localEntries.Length; i = localEntries[i].Next)
        {
            if (key.Value == localEntries[i].Key.Value)
            {
                value = localEntries[i].Value;
                return true;
            }
        }
        value = default(T0);
        return false;
    }
    /// <summary>
    /// Unlinks the entry by fixing the predecessor's Next or the bucket head, then pushes a fresh
    /// Entry onto the free list. Starting from freeList -1, removing slot 4 stores Next -2 and sets
    /// freeList to 4. Removing slot 1 next stores -3 - 4 = -7 and sets freeList to 1.
    /// </summary>
    public bool Remove(CachedString key)
    {
        int i;
        Entry[] localEntries = entries;
        Entry entry;
        int previous;
        int bucket = key.HashCode & buckets.Length - 1;
        i = buckets[bucket] - 1;
        previous = -1;
        while (i != -1)
        {
            entry = localEntries[i];
            if (entry.Key == key)
            {
                if (previous != -1)
                {
                    localEntries[previous].Next = entry.Next;
                }
                else
                {
                    buckets[bucket] = entry.Next + 1;
                }
                localEntries[i] = new Entry();
                // NOTE: after that node->next is also set to the negative indexing
                localEntries[i].Next = -3 - freeList;
                // -1 is changed to -3 so actual chain will be -2, -3 ...
                freeList = i;
                count--;
                return true;
            }
            previous = i;
            i = entry.Next;
        }
        return false;
    }
    /// <summary>
    /// A missing key is first added, so update then receives default(T0).
    /// </summary>
    public void Update<TState>(CachedString key, System.Func<T0, TState, T0> update, TState state)
    {
        GetOrAdd(key);
        // add missing entry
        Entry entry = FindEntry(key);
        entry.Value = update(entry.Value, state);
    }
    public T0 GetOrAdd(CachedString key)
    {
        Entry[] localEntries = entries;
        int bucket = key.HashCode & buckets.Length - 1;
        for (int i = buckets[bucket] - 1; (uint)i < (uint)localEntries.Length; i = localEntries[i].Next)
        {
            if (key.Value == localEntries[i].Key.Value)
            {
                return localEntries[i].Value;
            }
        }
        return AddEntry(key, bucket);
    }
    /// <summary>
    /// Leaves an existing value untouched and returns false. Otherwise it adds the key and sets the
    /// value through a second lookup.
    /// </summary>
    public bool TryAdd(CachedString key, T0 value)
    {
        Entry[] localEntries = entries;
        int bucket = key.HashCode & buckets.Length - 1;
        for (int i = buckets[bucket] - 1; (uint)i < (uint)localEntries.Length; i = localEntries[i].Next)
        {
            if (key.Value == localEntries[i].Key.Value)
            {
                return false;
            }
        }
        AddEntry(key, bucket);
        SetValue(key, value);
        return true;
    }
    /// <summary>
    /// Has no duplicate check: a key already present gets a second entry at the chain head, and
    /// later lookups return that newer value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)] public void Insert(CachedString key, T0 value)
    {
        AddEntry(key, key.HashCode & buckets.Length - 1);
        SetValue(key, value);
    }
    internal T0 this[CachedString key]
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get
        {
            return GetOrAdd(key);
        }
        set
        {
            SetValue(key, value);
        }
    }
    private void SetValue(CachedString key, T0 value)
    {
        GetOrAdd(key);
        // add missing entry
        FindEntry(key).Value = value;
    }
    /// <summary>
    /// Entry is a class, so writes to the returned Value land in the map. It throws when the key is
    /// absent, which is why SetValue and Update call GetOrAdd first.
    /// </summary>
    private Entry FindEntry(CachedString key)
    {
        Entry[] localEntries = entries;
        int bucket = key.HashCode & buckets.Length - 1;
        for (int i = buckets[bucket] - 1; (uint)i < (uint)localEntries.Length; i = localEntries[i].Next)
        {
            if (key.Value == localEntries[i].Key.Value)
            {
                return localEntries[i];
            }
        }
        throw new System.Exception(StringDecoder2.GetString(1579497122));
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private T0 AddEntry(CachedString key, int bucket)
    {
        Entry[] localEntries = entries;
        int index;
        // Reuses a free slot before growing. -3 - Next undoes Remove's encoding: Next -7 restores
        // freeList 4, and Next -2 restores -1.
        if (freeList != -1)
        {
            index = freeList;
            freeList = -3 - localEntries[freeList].Next;
        }
        else
        {
            // Grows when every slot is used or while still on the shared one-slot array. The
            // bucket is recomputed because the mask changed.
            if (count == localEntries.Length || localEntries.Length == 1)
            {
                localEntries = Resize();
                bucket = key.HashCode & buckets.Length - 1;
            }
            index = count;
        }
        if (localEntries[index] == null)
        {
            localEntries[index] = new Entry();
        }
        localEntries[index].Key = key;
        // The new entry becomes the chain head and stores the old head's index.
        localEntries[index].Next = buckets[bucket] - 1;
        buckets[bucket] = index + 1;
        count++;
        return localEntries[index].Value;
    }
    /// <summary>
    /// Doubles the arrays and relinks the first count slots. These are all live, because Resize is
    /// reached only when the free list is empty. Walking down from count - 1 leaves lower indexes
    /// at chain heads. At length 2^30 the doubled size overflows to a negative int, which as uint
    /// exceeds int.MaxValue and throws.
    /// </summary>
    private Entry[] Resize()
    {
        int i = count;
        int newSize = entries.Length * 2;
        if ((uint)newSize > (uint)2147483647)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579495751));
        }
        Entry[] newEntries = new Entry[newSize];
        System.Array.Copy(entries, 0, newEntries, 0, i);
        // do not copy negative indexes for empty chain...
        int[] newBuckets = new int[newEntries.Length];
        while (i-- > 0)
        {
            int bucket = newEntries[i].Key.HashCode & newBuckets.Length - 1;
            newEntries[i].Next = newBuckets[bucket] - 1;
            newBuckets[bucket] = i + 1;
        }
        buckets = newBuckets;
        entries = newEntries;
        return newEntries;
    }
    public Enumerator2 CreateEnumerator()
    {
        return new Enumerator2(this);
    }
    System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<CachedString, T0>> System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<CachedString, T0>>.GetEnumerator()
    {
        return new Enumerator2(this);
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return new Enumerator2(this);
    }
    /// <summary>
    /// Snapshots a map's pairs in enumeration order; a null map throws on construction.
    /// </summary>
    internal sealed class EntryArrayConverter<T1>
    {
        private readonly KeyValueMap2<T1> map;
        public EntryArrayConverter(KeyValueMap2<T1> source)
        {
            map = source;
            if (map == null)
            {
                throw new System.ArgumentNullException(StringDecoder2.GetString(1579495701));
            }
        }
        public System.Collections.Generic.KeyValuePair<CachedString, T1>[] ToArray()
        {
            return System.Linq.Enumerable.ToArray(map);
        }
    }
    /// <summary>
    /// Yields count entries in slot order. It skips freed slots, whose Next is below -1, while live
    /// entries hold -1 or a valid index.
    /// </summary>
    internal struct Enumerator2 : System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<CachedString, T0>>
    {
        private readonly KeyValueMap2<T0> map;
        private int index;
        private int remaining;
        private System.Collections.Generic.KeyValuePair<CachedString, T0> current;
        internal Enumerator2(KeyValueMap2<T0> source)
        {
            map = source;
            index = 0;
            remaining = map.count;
            current = default(System.Collections.Generic.KeyValuePair<CachedString, T0>);
        }
        public bool MoveNext()
        {
            int position;
            if (remaining == 0)
            {
                current = default(System.Collections.Generic.KeyValuePair<CachedString, T0>);
                return false;
            }
            remaining--;
            for (; map.entries[index].Next < -1; index++)
            {
            }
            current = new System.Collections.Generic.KeyValuePair<CachedString, T0>(map.entries[index].Key, map.entries[position = index++].Value);
            return true;
        }
        public System.Collections.Generic.KeyValuePair<CachedString, T0> Current => current;
        object System.Collections.IEnumerator.Current
        {
            get
            {
                return current;
            }
        }
        void System.Collections.IEnumerator.Reset()
        {
            index = 0;
            remaining = map.count;
            current = default(System.Collections.Generic.KeyValuePair<CachedString, T0>);
        }
        public void Dispose()
        {
        }
    }
    internal static class CapacityHelper
    {
        internal static readonly int[] EmptyBuckets = new int[1];
        /// <summary>
        /// A power of two returns unchanged, since value &amp; value - 1 is 0. Otherwise it doubles
        /// from 2, so 5 steps through 2, 4, 8 and returns 8.
        /// </summary>
        internal static int RoundUpToPowerOf2(int value)
        {
            if ((value & value - 1) == 0)
            {
                return value;
            }
            int result = 2;
            for (; result < value; result <<= 1)
            {
            }
            return result;
        }
    }
    private sealed class Entry
    {
        public CachedString Key;
        public T0 Value;
        public int Next;
    }
}
