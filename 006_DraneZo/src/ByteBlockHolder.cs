/// <summary>
/// Holds a jagged array of byte blocks in one mutable field, with no wrapping logic.
/// </summary>
internal sealed class ByteBlockHolder
{
    internal byte[][] Blocks;
}
