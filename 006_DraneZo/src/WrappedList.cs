/// <summary>
/// Adapts an AsciiStringTable to the ValueStore2 interface by forwarding each member to the table,
/// including serialization through ToBytes.
/// </summary>
internal sealed class WrappedList : ValueStore2
{
    private AsciiStringTable table;

    public WrappedList(AsciiStringTable table)
    {
        this.table = table;
    }

    public override string this[int index]
    {
        get { return GetValueAt(index); }
        // The setter swaps the argument order, because SetValueAt takes the value first and the
        // index second.
        set { SetValueAt(value, index); }
    }

    public override int GetCount()
    {
        return table.GetLength();
    }

    public override void SetName(string name)
    {
        // The given name is passed to table.Remove, and nothing is stored.
        table.Remove(name);
    }

    public override string GetValueAt(int index)
    {
        return table.GetValue(index);
    }

    public override void RemoveAt(int index)
    {
        table.RemoveAt(index);
    }

    public override void SetValueAt(string value, int index)
    {
        table.SetValue(value, index);
    }

    public override byte[] GetBytes()
    {
        return table.ToBytes();
    }
}
