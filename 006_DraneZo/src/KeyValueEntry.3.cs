/// <summary>
/// Mutable entry pairing an object key and an object value with an int flags field, which start as
/// null, null and zero.
/// </summary>
internal sealed class KeyValueEntry
{
    public object Key;

    public object Value;

    public int Flags;
}
