/// <summary>
/// Holds data as a jagged array with one byte array per chunk.
/// </summary>
internal sealed class ChunkBuffer
{
    internal byte[][] Chunks;
}
