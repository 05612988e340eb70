/// <summary>
/// Sub-entry pairing an unsigned 16-bit code array with an entry array.
/// </summary>
internal sealed class IndexedData : SubEntry
{
    public ushort[] Codes;
    public ypl[] Entries;
}
