/// <summary>
/// Holds two 256-entry ushort tables, one slot per byte value, both allocated zero-filled at
/// construction.
/// </summary>
internal sealed class ByteMappingTables
{
    internal ushort[] LowerTable;
    internal ushort[] UpperTable;

    public ByteMappingTables()
    {
        LowerTable = new ushort[256];
        UpperTable = new ushort[256];
    }
}
