/// <summary>
/// Mutable scan position: line, column and direction are set at construction, Offset starts at
/// zero, and a pending ItemCursor is stored and read back through its two accessors.
/// </summary>
internal sealed class ScanCursor
{
    private ItemCursor pending;

    public int Line;

    public int Column;

    public TextDirection Direction;

    public int Offset;

    public ScanCursor(int line, int column, TextDirection direction)
    {
        Line = line;
        Column = column;
        Direction = direction;
    }

    public ItemCursor GetPending()
    {
        return pending;
    }

    public void SetPending(ItemCursor value)
    {
        pending = value;
    }
}
