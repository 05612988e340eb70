/// <summary>
/// Mutable pair of a 16-bit identifier and a byte array, both public fields.
/// </summary>
internal sealed class DataChunk
{
    public ushort ChunkId;
    public byte[] ChunkBytes;
}
