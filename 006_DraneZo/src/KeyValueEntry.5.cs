/// <summary>
/// Mutable entry pairing an untyped key and value with an int position.
/// </summary>
internal sealed class KeyValueEntry
{
    public object Key;
    public object Value;
    public int Position;
}
