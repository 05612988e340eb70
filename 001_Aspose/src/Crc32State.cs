/// <summary>
/// Plain mutable holder for a 256-entry uint table, allocated per instance, and two uint fields.
/// </summary>
internal sealed class Crc32State
{
    public uint[] Table = new uint[256];
    public uint LowBits;
    public uint HighBits;
}
