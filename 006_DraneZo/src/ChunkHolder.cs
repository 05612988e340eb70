/// <summary>
/// Holds a jagged byte array, Chunks, whose inner arrays may differ in length.
/// </summary>
internal sealed class ChunkHolder
{
    internal byte[][] Chunks;
}
