using System;

/// <summary>
/// Internal structure to store hash table with linked list
/// </summary>
/// <remarks>
/// StringInternTable turns character spans into strings and returns the
/// same string instance for equal spans.
/// </remarks>
internal struct StringInternTable
{
    #region Structures

    /// <summary>
    /// Struct for storing entry data
    /// </summary>
    struct Entry : IEntry
    {
        /// <summary>
        /// Entries are kept boxed in an IEntry array, so the setters change the copy stored there.
        /// Holding an entry as a plain Entry value would lose those changes.
        /// </summary>
        private int hash;            // cached hash code
        private int next_index;      // index of next entry (-1: none)
        private string safeCString; // string cached itself

        public int get_HashCode()
        {
            return this.hash;
        }
        public void set_HashCode(int value)
        {
            this.hash = value;
        }
        public int get_Next()
        {
            return this.next_index;
        }
        public void set_Next(int value)
        {
            this.next_index = value;
        }
        public string get_Value()
        {
            return this.safeCString;
        }
        public void set_Value(string value)
        {
            this.safeCString = value;
        }
    }

    /// <summary>
    /// Access to an entry
    /// </summary>
    private interface IEntry
    {
        int get_HashCode();
        void set_HashCode(int value);
        int get_Next();
        void set_Next(int value);
        string get_Value();
        void set_Value(string value);
    }

    #endregion

    #region Fields

    private int[] buckets;      // index table entry (0: empty, 1-based)
    private IEntry[] entries;   // list of all entries
    private int structSize;     // size of entry list

    /// <summary>
    /// Number of stored entries
    /// </summary>
    internal int Count()
    {
        return this.structSize;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Only called on first use. Any existing buckets and entries are dropped.
    /// </summary>
    private int InitializeInternal(int capacity)
    {
        int[] newBuckets = new int[capacity];
        IEntry[] newEntries = new IEntry[capacity];

        this.buckets = newBuckets;
        this.entries = newEntries;

        return capacity;
    }
    /// <summary>
    /// 'initialize' the internal structure with new size, keeping
    /// the old entries
    /// </summary>
    /// <param name="size">new size</param>
    private void Resize(int size)
    {
        int count;
        IEntry[] newEntries = new IEntry[size];

        // Slots from the old count up get fresh boxed entries. Intern replaces its slot again
        // before use.
        for (count = this.structSize; count < size; ++count)
            newEntries[count] = default(Entry);

        IEntry localEntry;
        int tempIndex;
        int oldStructSizeData = this.structSize;
        // Copies references to the same boxed entries, so relinking below changes them in place.
        System.Array.Copy(this.entries, newEntries, oldStructSizeData);

        // Bucket positions depend on the table length, so every old entry is relinked into the new
        // buckets.
        this.buckets = new int[size];

        for (count = 0; count < oldStructSizeData; ++count)
        {
            localEntry = newEntries[count];
            if (localEntry.get_Next() >= -1)
            {
                tempIndex = GetBucket(localEntry.get_HashCode());

                // Bucket values are 1-based with 0 for empty, so bucket minus 1 gives a 0-based
                // index or -1 for end of chain.
                localEntry.set_Next(tempIndex - 1);
                tempIndex = count + 1;
                SetBucket(localEntry.get_HashCode(), tempIndex);
            }
        }

        this.entries = newEntries;
    }
    /// <summary>
    /// Gets the bucket value for a hash code.
    /// </summary>
    private int GetBucket(int hash)
    {
        // The uint cast keeps a negative hash from giving a negative index.
        return this.buckets[(uint)hash % this.buckets.Length];
    }
    /// <summary>
    /// See GetBucket
    /// </summary>
    private void SetBucket(int hash, int value)
    {
        this.buckets[(uint)hash % this.buckets.Length] = value;
    }
    /// <summary>
    /// Find an entry in the table, adding it if missing
    /// </summary>
    /// <param name="safeCString">the characters to be searched for</param>
    /// <returns>the string in the hashtable</returns>
    public string Intern(CharSpan safeCString)
    {
        // A default struct has no arrays yet. The first call starts with a capacity of 4.
        if (this.buckets == null)
            InitializeInternal(4);

        IEntry[] tempEntries = this.entries;
        int count, count2;

        uint counter = 0u;
        int hashCode2 = ComputeHashCode(safeCString);
        int bucket = GetBucket(hashCode2);
        for (count2 = bucket - 1; count2 >= 0;)
        {
            IEntry temp = tempEntries[count2];
            if (temp.get_HashCode() == hashCode2 &&
                zcn.glud<char>(StringSpans.hbao(temp.get_Value()), safeCString))
                return temp.get_Value();
            count2 = temp.get_Next();
            counter++;
            // More steps than entries can only come from a cycle in the chain, so this throws
            // instead of looping forever.
            if (counter > (uint)tempEntries.Length)
                throw new InvalidOperationException(StringTable5.Lookup(-843598746));
        }

        count = this.structSize;
        if (count == tempEntries.Length)
        {
            // Grows by half when full: 4, 6, 9, 13. checked makes an overflowing size throw
            // OverflowException.
            int newSize = checked(this.structSize + this.structSize / 2);
            Resize(newSize);
            // The resize changed the bucket count, so the bucket is fetched again before linking.
            bucket = GetBucket(hashCode2);
        }

        int entryIncrCount = count;
        this.structSize = count + 1;
        tempEntries = this.entries;
        tempEntries[entryIncrCount] = default(Entry);

        IEntry entry = tempEntries[entryIncrCount];
        entry.set_HashCode(hashCode2);
        // The new entry goes at the head of its bucket's chain.
        entry.set_Next(bucket - 1);
        entry.set_Value(safeCString.ToString());

        count = entryIncrCount + 1;
        SetBucket(entry.get_HashCode(), count);

        return entry.get_Value();
    }

    /// <summary>
    /// Compute the hash of a character span.
    /// </summary>
    private static int ComputeHashCode(CharSpan safeCString)
    {
        // Each step is hashCode * 33 XOR the element hash, because (hashCode << 5) + hashCode
        // equals hashCode * 33. From 5381, the first product is 177573.
        int hashCode = 5381;
        while (safeCString.azhh() >= 8)
        {
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[0].GetHashCode();
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[1].GetHashCode();
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[2].GetHashCode();
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[3].GetHashCode();
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[4].GetHashCode();
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[5].GetHashCode();
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[6].GetHashCode();
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[7].GetHashCode();

            safeCString = safeCString.azhj(8);
        }
        if (safeCString.azhh() >= 4)
        {
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[0].GetHashCode();
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[1].GetHashCode();
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[2].GetHashCode();
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[3].GetHashCode();
            safeCString = safeCString.azhj(4);
        }
        if (safeCString.azhh() > 0)
        {
            hashCode = ((hashCode << 5) + hashCode) ^ safeCString[0].GetHashCode();
            if (safeCString.azhh() > 1)
            {
                hashCode = ((hashCode << 5) + hashCode) ^ safeCString[1].GetHashCode();
                if (safeCString.azhh() > 2)
                {
                    hashCode = ((hashCode << 5) + hashCode) ^ safeCString[2].GetHashCode();
                }
            }
        }

        return hashCode;
    }

    #endregion
}
