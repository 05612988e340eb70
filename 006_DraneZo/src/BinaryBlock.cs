/// <summary>
/// Pairs a 16-bit kind code with a raw byte payload.
/// </summary>
internal sealed class BinaryBlock
{
    public ushort Kind;
    public byte[] Data;
}
