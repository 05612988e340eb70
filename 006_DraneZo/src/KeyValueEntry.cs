/// <summary>
/// Mutable holder pairing an untyped key and value with an int index.
/// </summary>
internal sealed class KeyValueEntry
{
    //
    // Fields
    //
    public object Key;

    public object Value;

    public int Index;
}
