/// <summary>
/// Open table with one value per slot and no collision handling. An Add to an occupied slot
/// replaces the value stored there.
/// </summary>
internal sealed class IntHashSet
{
    private readonly int bits;

    private readonly int shift;

    private int[] table;

    public IntHashSet(int bits)
    {
        // With bits 0 the table stays null, so every other member except Clear throws.
        if (bits == 0)
        {
            return;
        }

        // For example, bits 4 gives a 16-slot table and shift 28. The top 4 bits of the product
        // pick a slot from 0 to 15.
        table = new int[1 << bits];
        shift = 32 - bits;
        this.bits = bits;
    }

    public void Clear()
    {
        // After Clear, any further call except Clear throws until a new instance is made.
        table = null;
    }

    public bool Contains(int value)
    {
        // Unwritten slots hold 0, so Contains(0) is true for a fresh table.
        return table[(uint)(506832829 * value) >> shift] == value;
    }

    public void CopyFrom(IntHashSet other)
    {
        // The other table must have at least 1 << bits slots.
        global::System.Array.Copy(other.table, 0, table, 0, 1 << bits);
    }

    public long Hash(int value)
    {
        return (uint)(506832829 * value) >> shift;
    }

    public void Add(int value)
    {
        table[(uint)(506832829 * value) >> shift] = value;
    }

    public int Get(long index)
    {
        return table[index];
    }
}
