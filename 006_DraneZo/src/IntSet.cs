using System;

/// <summary>
/// Direct-mapped table of 2^bits slots. Each value sits at the slot its multiplicative hash picks,
/// and a later Add to the same slot overwrites it, so Contains can turn false for a value added
/// earlier.
/// </summary>
internal sealed class IntSet
{
    private readonly int bits;
    private readonly int shift;
    private int[] table;

    public IntSet(int bits)
    {
        // With bits zero the table stays null and shift stays 0, so Add, Contains, Get and
        // CopyFrom then throw NullReferenceException.
        if (bits == 0)
        {
            return;
        }
        int size = 1 << bits;
        table = new int[size];
        // The shift keeps the top bits of the 32-bit product, so indexes run from 0 to size-1. For
        // example, bits 8 gives shift 24 and indexes 0..255.
        shift = 32 - bits;
        this.bits = bits;
    }

    public void Clear()
    {
        // Nothing allocates the table again, so after Clear every member except Hash throws
        // NullReferenceException.
        table = null;
    }

    public bool Contains(int value)
    {
        // The product wraps on overflow in the default unchecked context. The uint cast makes the
        // shift logical, so the index is never negative.
        long index = (uint)(506832829 * value) >> shift;
        // Empty slots hold 0. On a fresh set Contains(0) is therefore true, because 0 hashes to
        // slot 0.
        return table[index] == value;
    }

    public void CopyFrom(IntSet other)
    {
        // Copies 1 << bits slots. If the other set has fewer slots, Array.Copy throws
        // ArgumentException.
        Array.Copy(other.table, table, 1 << bits);
    }

    /// <summary>
    /// Uses the same formula as Add and Contains and must stay in step with them.
    /// </summary>
    public long Hash(int value)
    {
        return (uint)(506832829 * value) >> shift;
    }

    public void Add(int value)
    {
        long index = (uint)(506832829 * value) >> shift;
        table[index] = value;
    }

    /// <summary>
    /// Returns the raw slot content, so a slot never written reads as 0.
    /// </summary>
    public int Get(long index)
    {
        return table[index];
    }
}
