/// <summary>
/// Wraps one jagged byte array field that holds separate byte chunks.
/// </summary>
internal sealed class ByteChunkHolder
{
    internal byte[][] Chunks;
}
