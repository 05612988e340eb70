/// <summary>
/// Maps each byte value to a 16-bit entry in a 256-slot table that derived classes fill.
/// </summary>
internal abstract class ByteLookupTable
{
    protected ushort[] table;

    public ByteLookupTable()
    {
        table = new ushort[256];
    }

    public ushort GetLookup(byte value)
    {
        return table[value];
    }
}
