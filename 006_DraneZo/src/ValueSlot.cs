/// <summary>
/// An immutable record of an index, an offset and a length together with a GrowableList of strings,
/// all set at construction.
/// </summary>
internal struct ValueSlot
{
    public readonly int Index;
    public readonly int Offset;
    public readonly int Length;
    public readonly GrowableList<string> Values;

    public ValueSlot(int index, int offset, int length, GrowableList<string> values)
    {
        Index = index;
        Offset = offset;
        Length = length;
        Values = values;
    }
}
