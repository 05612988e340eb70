/// <summary>
/// Hash map from equatable keys to values that chains collisions through index links in an entry
/// array sized to a power of two. Buckets hold an entry index plus one, so zero marks an empty
/// bucket, and each entry's Next holds the following index in its chain or -1 at the end. Removed
/// slots are threaded into a free list and reused before the array grows. Reading a missing key
/// through GetValue or the indexer inserts it with a default value, and setting a value does that
/// insert first and then assigns.
/// </summary>
internal class ChainedDictionary<T0, T1> : System.Collections.Generic.IReadOnlyCollection<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.IEnumerable where T0 : System.IEquatable<T0>
{
    private int count;
    private int[] buckets;
    private ChainedDictionary<T0, T1>.Entry[] entries;

    /// <summary>
    /// Head of the free list, -1 when no removed slot waits for reuse. While it is -1, slots 0 to
    /// count-1 are all live, which AddEntry and Resize rely on.
    /// </summary>
    private int freeList = -1;

    public ChainedDictionary()
    {
        // Shared one-slot arrays stand in until the first insert, where the length-1 check in
        // AddEntry forces a resize before anything is written.
        buckets = ChainedDictionary<T0, T1>.CapacityHelper.EmptyBuckets;
        entries = ChainedDictionary<T0, T1>.EmptyEntries;
    }

    public ChainedDictionary(int capacity)
    {
        if (capacity < 2)
            capacity = 2;
        capacity = ChainedDictionary<T0, T1>.CapacityHelper.RoundUpToPowerOf2(capacity);
        buckets = new int[capacity];
        entries = new ChainedDictionary<T0, T1>.Entry[capacity];
        InitializeEntries();
    }


    private static readonly ChainedDictionary<T0, T1>.Entry[] EmptyEntries = new ChainedDictionary<T0, T1>.Entry[1];

    private void InitializeEntries()
    {
        for (int i = 0; i < entries.Length; i++)
            entries[i] = new ChainedDictionary<T0, T1>.Entry();
    }

    public int Count => count;

    public void Clear()
    {
        count = 0;
        freeList = -1;
        buckets = ChainedDictionary<T0, T1>.CapacityHelper.EmptyBuckets;
        entries = ChainedDictionary<T0, T1>.EmptyEntries;
    }

    public bool Remove(T0 key)
    {
        ChainedDictionary<T0, T1>.Entry[] bucketValues = entries;
        int c;
        // Masking keeps the slot in range even for negative hash codes: a hash of -7 with four
        // buckets gives slot 1.
        int num = key.GetHashCode() & buckets.Length - 1;
        c = buckets[num] - 1;
        int num2 = -1;
        while (c != -1)
        {
            ChainedDictionary<T0, T1>.Entry bucketValue = bucketValues[c];
            if (bucketValue.Key.Equals(key))
            {
                if (num2 != -1)
                    bucketValues[num2].Next = bucketValue.Next;
                else
                    buckets[num] = bucketValue.Next + 1;
                // The slot gets a fresh entry, which drops the removed key and value. Next stores
                // the old free-list head as -3 minus it, so the value is always -2 or less; with
                // an empty list it becomes -2, and the enumerator uses this to skip freed slots.
                bucketValues[c] = new ChainedDictionary<T0, T1>.Entry();
                bucketValues[c].Next = -3 - freeList;
                freeList = c;
                count--;
                return true;
            }
            num2 = c;
            c = bucketValue.Next;
        }
        return false;
    }

    public T1 GetValue(T0 key)
    {
        ChainedDictionary<T0, T1>.Entry[] bucketValues = entries;
        int num = key.GetHashCode() & buckets.Length - 1;
        // The unsigned cast ends the walk at -1, the chain terminator, without a separate check.
        for (int i = buckets[num] - 1; (uint)i < (uint)bucketValues.Length; i = bucketValues[i].Next)
        {
            if (key.Equals(bucketValues[i].Key))
                return bucketValues[i].Value;
        }
        return AddEntry(key, num);
    }

    private void SetValue(T0 key, T1 value)
    {
        GetValue(key);
        // Entry is a class, so assigning through the returned reference updates the stored entry;
        // the GetValue call above guarantees the key exists.
        FindEntry(key).Value = value;
    }

    private ChainedDictionary<T0, T1>.Entry FindEntry(T0 key)
    {
        ChainedDictionary<T0, T1>.Entry[] bucketValues = entries;
        int num = key.GetHashCode() & buckets.Length - 1;
        for (int i = buckets[num] - 1; (uint)i < (uint)bucketValues.Length; i = bucketValues[i].Next)
        {
            if (key.Equals(bucketValues[i].Key))
                return bucketValues[i];
        }
        throw new System.Exception(StringDecoder2.GetString(1579497122));
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    internal T1 this[T0 key]
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        get => GetValue(key);
        set => SetValue(key, value);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private T1 AddEntry(T0 key, int num)
    {
        ChainedDictionary<T0, T1>.Entry[] bucketValues = entries;
        int num2;
        if (freeList != -1)
        {
            num2 = freeList;
            // This undoes the -3 offset applied by Remove: a stored Next of -2 restores a
            // free-list head of -1.
            freeList = -3 - bucketValues[freeList].Next;
        }
        else
        {
            // A length of 1 means the shared placeholder arrays are still in place, so they are
            // replaced before any write.
            if (count == bucketValues.Length || bucketValues.Length == 1)
            {
                bucketValues = Resize();
                num = key.GetHashCode() & buckets.Length - 1;
            }
            num2 = count;
        }
        if (bucketValues[num2] == null)
            bucketValues[num2] = new ChainedDictionary<T0, T1>.Entry();
        bucketValues[num2].Key = key;
        // New entries are pushed at the head of their bucket's chain.
        bucketValues[num2].Next = buckets[num] - 1;
        buckets[num] = num2 + 1;
        count++;
        return bucketValues[num2].Value;
    }

    private ChainedDictionary<T0, T1>.Entry[] Resize()
    {
        int num = count;
        int capacity = entries.Length * 2;
        // Doubling a length of 2^30 overflows to int.MinValue, which the unsigned view reads as
        // 2147483648 and rejects.
        if ((uint)capacity > 2147483647u)
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579495751));
        var numArray = new ChainedDictionary<T0, T1>.Entry[capacity];
        System.Array.Copy((System.Array)entries, 0, (System.Array)numArray, 0, num);
        var numArray2 = new int[numArray.Length];
        // Copying only the first count entries is complete because Resize runs only when the free
        // list is empty. Chains are rebuilt by walking those entries backwards against the new
        // bucket mask.
        while (num-- > 0)
        {
            int num2 = numArray[num].Key.GetHashCode() & numArray2.Length - 1;
            numArray[num].Next = numArray2[num2] - 1;
            numArray2[num2] = num + 1;
        }
        buckets = numArray2;
        entries = numArray;
        return numArray;
    }

    public ChainedDictionary<T0, T1>.Enumerator2 CreateEnumerator() => new ChainedDictionary<T0, T1>.Enumerator2(this);
    System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<T0, T1>> System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T0, T1>>.GetEnumerator() => new ChainedDictionary<T0, T1>.Enumerator2(this);
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => new ChainedDictionary<T0, T1>.Enumerator2(this);

    internal struct Enumerator2 : System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.IEnumerator, System.IDisposable
    {
        private readonly ChainedDictionary<T0, T1> dictionary;

        private int index;
        /// <summary>
        /// Live entries still to return; enumeration stops on this count rather than at the array
        /// end.
        /// </summary>
        private int remaining;
        private System.Collections.Generic.KeyValuePair<T0, T1> current;

        internal Enumerator2(ChainedDictionary<T0, T1> table)
        {
            dictionary = table;
            index = 0;
            remaining = dictionary.count;
            current = default;
        }

        public bool MoveNext()
        {
            if (remaining == 0)
            {
                current = default;
                return false;
            }

            remaining--;

            // Freed slots carry a Next of -2 or less and are skipped, while live entries have -1
            // or more.
            while (dictionary.entries[index].Next < -1)
                index++;

            current = new System.Collections.Generic.KeyValuePair<T0, T1>(dictionary.entries[index].Key, dictionary.entries[index++].Value);
            return true;
        }

        public System.Collections.Generic.KeyValuePair<T0, T1> Current => current;

        object System.Collections.IEnumerator.Current => current;

        void System.Collections.IEnumerator.Reset()
        {
            index = 0;
            remaining = dictionary.count;
            current = default;
        }

        public void Dispose()
        {
        }
    }

    internal static class CapacityHelper
    {
        internal static readonly int[] EmptyBuckets = new int[1];

        internal static int RoundUpToPowerOf2(int minimum)
        {
            // A value that is already a power of two is returned as is; otherwise doubling from 2
            // finds the next one, so 5 gives 8.
            if ((minimum & minimum - 1) == 0)
                return minimum;
            int num = 2;
            while (num < minimum)
                num <<= 1;
            return num;
        }
    }

    private sealed class Entry
    {
        public T0 Key;
        public T1 Value;

        public int Next;
    }
}
