/// <summary>
/// Holds data as a jagged byte array, one inner array per chunk.
/// </summary>
internal sealed class ByteChunkSet
{
    internal byte[][] Chunks;
}
