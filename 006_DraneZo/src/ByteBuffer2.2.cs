/// <summary>
/// Holds a jagged array of byte chunks in a single internal field.
/// </summary>
internal sealed class ByteBuffer2
{
    internal byte[][] Chunks;
}
