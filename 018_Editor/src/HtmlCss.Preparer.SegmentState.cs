/// <summary>
/// Mutable holder for a text string with a position, an index, a byte of flags, and arrays of
/// CounterState and IntHolder, each with unchecked get and set methods. The three HasFlag methods
/// each test one bit of the flags byte: the bits with values 8, 4 and 1.
/// </summary>
internal sealed class SegmentState
{
    private CounterState[] values;

    private int index;

    private byte flags;

    private IntHolder[] segments;

    private string text;

    private int position;

    public SegmentState()
    {
    }

    public IntHolder[] GetSegments()
    {
        return segments;
    }

    public void SetSegments(IntHolder[] value)
    {
        segments = value;
    }

    public CounterState[] GetValues()
    {
        return values;
    }

    public void SetValues(CounterState[] value)
    {
        values = value;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int value)
    {
        position = value;
    }

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public byte GetFlags()
    {
        return flags;
    }

    public void SetFlags(byte value)
    {
        flags = value;
    }

    /// <summary>
    /// Bits are read through GetFlags, so for flags 12 both HasFlagEight and HasFlagFour return
    /// true and HasFlagOne returns false.
    /// </summary>
    public bool HasFlagEight()
    {
        return (GetFlags() & 8) != 0;
    }

    public bool HasFlagFour()
    {
        return (GetFlags() & 4) != 0;
    }

    public bool HasFlagOne()
    {
        return (GetFlags() & 1) != 0;
    }
}
