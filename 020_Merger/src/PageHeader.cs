/// <summary>
/// Holds the fields of one page header; every getter and setter stores or returns the value
/// unchanged, with no checks.
/// </summary>
internal sealed class PageHeader
{

    private byte flagsValue;

    private ValueState[] sectionsValue;

    private int lengthValue;

    /// <summary>
    /// The arrays are stored by reference, so later changes by the caller show through here.
    /// </summary>
    private IntSlot[] entriesValue;

    private int indexValue;

    private string titleValue;

    public PageHeader()
    {
    }

    public IntSlot[] GetEntries()
    {
        return entriesValue;
    }

    public void SetEntries(IntSlot[] value)
    {
        entriesValue = value;
    }

    public ValueState[] GetSections()
    {
        return sectionsValue;
    }

    public void SetSections(ValueState[] value)
    {
        sectionsValue = value;
    }

    public string GetTitle()
    {
        return titleValue;
    }

    public void SetTitle(string value)
    {
        titleValue = value;
    }

    public int GetIndex()
    {
        return indexValue;
    }

    public void SetIndex(int value)
    {
        indexValue = value;
    }

    public int GetLength()
    {
        return lengthValue;
    }

    public void SetLength(int value)
    {
        lengthValue = value;
    }

    public byte GetFlags()
    {
        return flagsValue;
    }

    public void SetFlags(byte value)
    {
        flagsValue = value;
    }

    /// <summary>
    /// Each test checks one bit of the flags byte; flags 0x1A sets bits 8, 2 and 16, so all three
    /// tests return true.
    /// </summary>
    public bool HasFlag8()
    {
        return (GetFlags() & 8) != 0;
    }

    public bool HasFlag2()
    {
        return (GetFlags() & 2) != 0;
    }

    public bool HasFlag16()
    {
        return (GetFlags() & 16) != 0;
    }
}
