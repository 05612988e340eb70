/// <summary>
/// Expands one child of a layout item into a run of symbol states taken from a ushort buffer.
/// TryRead finds which entry the child's owner maps to, and ExpandEntry replaces the child with one
/// ElementState3 per buffer value and moves the caller's position past them.
/// </summary>
internal sealed class ContentOperatorBuilder : ITokenReader
{
    private readonly EntryCollection5 _entries;
    private readonly RecordBase3 _record;

    internal ContentOperatorBuilder(EntryCollection5 entries, RecordBase3 record)
    {
        _entries = entries;
        _record = record;
    }

    public bool TryRead(LayoutItem5 item, ref int position)
    {
        int index = _entries.GetOwner().IndexOf(item.GetCurrentItem().GetAt(position).GetOwner());
        if (index == -1)
        {
            return false;
        }
        return ExpandEntry(item, ref position, index);
    }

    private bool ExpandEntry(LayoutItem5 item, ref int position, int index)
    {
        if (index > _entries.GetCount() - 1)
        {
            throw new BindingException(string.Format(StringDecoder2.GetString(1580480079), _entries.GetName()));
        }
        UShortBuffer buffer = _entries.ToArray()[index];
        if (buffer.GetLength() == 0)
        {
            return false;
        }
        ElementState3[] states = new ElementState3[buffer.GetLength()];
        for (int i = 0; i < buffer.GetLength(); i++)
        {
            states[i] = new ElementState3(new SymbolKey(buffer.GetData()[i]));
        }
        item.GetCurrentItem().InsertRange(position, states);
        // After n states are inserted at position, the replaced child sits at position + n: with
        // position 2 and 3 states it is removed from index 5, and position becomes 5.
        item.GetCurrentItem().RemoveChildAt(position + states.Length);
        position = position + states.Length;
        return true;
    }
}
