/// <summary>
/// Pairs a 16-bit flags value with a raw byte array, both public mutable fields.
/// </summary>
internal sealed class Descriptor
{
    public ushort Flags;
    public byte[] Data;
}
