/// <summary>
/// Holds one key and value as plain objects, with an integer index.
/// </summary>
internal sealed class KeyValueSlot
{
    public object Key;

    public object Value;

    public int Index;
}
