/// <summary>
/// Wraps a jagged array of byte rows, so each row can have its own length.
/// </summary>
internal sealed class ByteRowHolder {
    internal byte[][] Rows;
}
