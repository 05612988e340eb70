/// <summary>
/// Singly linked node pairing a fixed int key and name with a replaceable value and Next link.
/// </summary>
internal sealed class LinkedEntry
{
    public readonly int Key;
    public readonly string Name;
    public object Value;
    public LinkedEntry Next;

    public LinkedEntry(int key, string name, object value, LinkedEntry next)
    {
        Key = key;
        Name = name;
        Value = value;
        Next = next;
    }
}
