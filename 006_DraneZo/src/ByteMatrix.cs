/// <summary>
/// Holds a jagged array of byte rows, so each row can have its own length.
/// </summary>
internal sealed class ByteMatrix
{
    internal byte[][] Rows;
}
