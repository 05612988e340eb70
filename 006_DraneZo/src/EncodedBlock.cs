/// <summary>
/// Pairs a BlockKind tag with the raw byte array it belongs to.
/// </summary>
internal sealed class EncodedBlock
{
    public BlockKind Kind;
    public byte[] Data;
}
