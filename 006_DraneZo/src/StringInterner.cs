/*
 * Maps a character segment to a single stored string, so equal sequences interned through the same
 * table get the same string object back. It is a chained hash table. m_Buckets holds one-based
 * indices into m_Nodes, with 0 meaning an empty bucket. Each entry keeps its hash, the zero-based
 * index of the next entry in its chain (-1 ends the chain) and its string. Intern allocates four
 * slots on first use, walks the chain for the key's bucket, and on a miss appends an entry,
 * growing both arrays by half when they are full.
 */
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// A default value has null arrays, and GetCount returns 0 until the first Intern. Because this is
/// a struct, a copy shares the arrays but keeps its own m_nodeCount.
/// </summary>
internal struct StringInterner
{
    private int[] m_Buckets;
    /// <summary>
    /// Holds Entry values boxed as IEntry. Setters called through an element therefore change the
    /// stored box, not a copy.
    /// </summary>
    private IEntry[] m_Nodes;
    private int m_nodeCount;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal int GetCount() => m_nodeCount;

    /// <summary>
    /// Gives both arrays the same size; in this type the bucket count always equals the node
    /// capacity.
    /// </summary>
    private int ExpandBucket(int requestedSize)
    {
        m_Buckets = new int[requestedSize];
        m_Nodes = new IEntry[requestedSize];
        return requestedSize;
    }

    /// <summary>
    /// Copies the existing entries into a larger array and rebuilds every chain, because a bucket's
    /// position depends on the array length. Entries are pushed onto the front of their chain in
    /// index order, so later entries come first.
    /// </summary>
    private void ExpandNode(int requestedSize)
    {
        IEntry[] oldNodes = m_Nodes;
        int count = m_nodeCount;
        IEntry[] newNodes = new IEntry[requestedSize];
        for (int i = m_nodeCount; i < requestedSize; i++)
        {
            newNodes[i] = default(Entry);
        }
        // Copies references to the existing boxes into the new array, so the old and new arrays
        // share those entries.
        Array.Copy(oldNodes, newNodes, count);
        m_Buckets = new int[requestedSize];
        int bucketIndex;
        IEntry n;
        for (int j = 0; j < count; j++)
        {
            n = newNodes[j];
            if (n.GetNext() >= -1)
            {
                bucketIndex = GetBucket(n.GetHash());
                // Links this entry to the current head of its chain (the bucket value minus one,
                // or -1 if the bucket is empty), then makes it the head by storing its one-based
                // index.
                n.SetNext(bucketIndex - 1);
                bucketIndex = j + 1;
                SetBucket(n.GetHash(), bucketIndex);
            }
        }
        m_Nodes = newNodes;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private int GetBucket(int hashCode)
    {
        int[] locBuckets = m_Buckets;
        // The unsigned cast keeps the remainder non-negative when the hash is negative.
        return locBuckets[(int)((uint)hashCode % (uint)m_Buckets.Length)];
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void SetBucket(int hashCode, int index)
    {
        int[] locBuckets = m_Buckets;
        locBuckets[(int)((uint)hashCode % (uint)m_Buckets.Length)] = index;
    }

    public string Intern(StringSegment key)
    {
        if (m_Buckets == null)
        {
            ExpandBucket(4);
        }
        IEntry[] nodes = m_Nodes;
        IEntry n;
        int index;
        int hashCode;
        uint treeDepth = 0;
        hashCode = GetHash(key);
        index = GetBucket(hashCode);
        int current = index - 1;
        while (current >= 0)
        {
            n = nodes[current];
            if (n.GetHash() == hashCode && SequenceExtensions.EqualsSequence<char>(StringSlices.AsSegment(n.GetKey()), key))
            {
                return n.GetKey();
            }
            current = n.GetNext();
            treeDepth++;
            // A chain cannot hold more entries than the node array, so taking more steps than its
            // length means the links form a loop.
            if (treeDepth > (uint)nodes.Length)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1579581019));
            }
        }
        int newIndex = m_nodeCount;
        if (newIndex == nodes.Length)
        {
            // Capacity grows from 4 to 6, then 9, 13 and 19. Checked arithmetic throws on overflow
            // instead of wrapping.
            ExpandNode(checked(m_nodeCount + (m_nodeCount / 2)));
            // The resize changed the bucket count, so the chain head must be looked up again.
            index = GetBucket(hashCode);
        }
        int localIndex = newIndex;
        m_nodeCount = newIndex + 1;
        nodes = m_Nodes;
        // Storing a new boxed default and then reading it back lets the setters below write into
        // the stored entry.
        nodes[localIndex] = default(Entry);
        n = nodes[localIndex];
        n.SetHash(hashCode);
        // Puts the entry at the front of its chain, where index - 1 is the old head or -1.
        n.SetNext(index - 1);
        n.SetKey(key.ToString());
        index = localIndex + 1;
        SetBucket(n.GetHash(), index);
        return n.GetKey();
    }

    /// <summary>
    /// Starts at 5381, and for each char multiplies by 33 using a shift and an add, then XORs in
    /// the char's hash. The blocks of 8 and 4 and the tail of up to 3 cover each char once; for
    /// example, 13 chars are handled as 8, then 4, then 1. An empty key hashes to 5381.
    /// </summary>
    private static int GetHash(StringSegment key)
    {
        char num = default(char);
        int localHashCode = 5381;
        while (key.GetLength() >= 8)
        {
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[0]).GetHashCode();
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[1]).GetHashCode();
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[2]).GetHashCode();
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[3]).GetHashCode();
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[4]).GetHashCode();
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[5]).GetHashCode();
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[6]).GetHashCode();
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[7]).GetHashCode();
            key = key.Substring(8);
        }
        if (key.GetLength() >= 4)
        {
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[0]).GetHashCode();
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[1]).GetHashCode();
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[2]).GetHashCode();
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[3]).GetHashCode();
            key = key.Substring(4);
        }
        if (key.GetLength() > 0)
        {
            localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[0]).GetHashCode();
            if (key.GetLength() > 1)
            {
                localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[1]).GetHashCode();
                if (key.GetLength() > 2)
                {
                    localHashCode = ((localHashCode << 5) + localHashCode) ^ (num = key[2]).GetHashCode();
                }
            }
        }
        return localHashCode;
    }

    private struct Entry : IEntry
    {
        private int m_hashCode;
        private int m_index;
        private string m_value;

        public int GetHash()
        { return m_hashCode; }

        public void SetHash(int value)
        { m_hashCode = value; }

        public int GetNext()
        { return m_index; }

        public void SetNext(int value)
        { m_index = value; }

        public string GetKey()
        { return m_value; }

        public void SetKey(string value)
        { m_value = value; }
    }

    private interface IEntry
    {
        int GetHash();
        void SetHash(int p0);
        int GetNext();
        void SetNext(int p0);
        string GetKey();
        void SetKey(string p0);
    }
}
