/// <summary>
/// Pairs an untyped key and value with an int index.
/// </summary>
internal sealed class KeyValueEntry
{
    public object Key;
    public object Value;
    public int Index;
}
