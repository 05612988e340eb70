/*
 * Keeps a fixed-size, single-entry-per-slot set of integers using multiplicative hashing. A
 * value's slot is the top hashSizeLog bits of value times HashMultiplier. Add overwrites whatever
 * shared that slot, and Contains only checks the one slot for an exact match.
 */
using System;


internal sealed class OTFEncodingHashtable
{
    private const int HashMultiplier = 506832829;

    private readonly int hashFactor;
    private readonly int hashShift;
    private int[] hashTable;


    public OTFEncodingHashtable(int hashSizeLog)
    {
        if (hashSizeLog != 0)
        {
            int hashSize = 1 << hashSizeLog;
            hashTable = new int[hashSize];
            hashShift = 32 - hashSizeLog;
            hashFactor = hashSizeLog;
        }
    }


    public void Clear()
    {
        hashTable = null;
    }


    public bool Contains(int value)
    {
        // The product wraps in the default unchecked context, and shifting by 32 - hashSizeLog
        // keeps the top bits. With hashSizeLog 4 the shift is 28, giving a slot from 0 to 15. New
        // slots hold 0, and 0 hashes to slot 0, so Contains(0) is true before any Add.
        ulong hashIndex = (uint)(HashMultiplier * value) >> hashShift;

        return hashTable[(int)hashIndex] == value;
    }


    public void CopyFrom(OTFEncodingHashtable hashTable)
    {
        // Copies 2^hashFactor entries, so both tables need at least that many slots.
        Array.Copy(hashTable.hashTable, this.hashTable, 1 << hashFactor);
    }


    public long ComputeSlot(int value)
    {
        int hash1 = HashMultiplier * value;
        ulong hashIndex = (uint)hash1 >> hashShift;

        return (long)hashIndex;
    }


    public void Add(int value)
    {
        ulong hashIndex = (uint)(HashMultiplier * value) >> hashShift;

        hashTable[(int)hashIndex] = value;
    }


    public int Get(long hashIndex)
    {
        return hashTable[(int)hashIndex];
    }
}
