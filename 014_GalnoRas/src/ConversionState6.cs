/// <summary>
/// Mutable per-conversion record with plain get/set pairs, where the setters store the given string
/// and array references as they are. The flags byte packs three bits that IsReadOnly (value 1),
/// IsHidden (value 2) and IsEncrypted (value 4) test. For example, flags 6 reads as hidden and
/// encrypted but not read-only.
/// </summary>
internal sealed class ConversionState6
{
    private int sequenceNumber;
    private string sourceName;
    private byte flags;
    private IntegerHolder[] sections;
    private int pageCount;
    private CounterState[] attachments;

    public IntegerHolder[] GetSections()
    {
        return sections;
    }

    public void SetSections(IntegerHolder[] value)
    {
        sections = value;
    }

    public CounterState[] GetAttachments()
    {
        return attachments;
    }

    public void SetAttachments(CounterState[] value)
    {
        attachments = value;
    }

    public string GetSourceName()
    {
        return sourceName;
    }

    public void SetSourceName(string value)
    {
        sourceName = value;
    }

    public int GetPageCount()
    {
        return pageCount;
    }

    public void SetPageCount(int value)
    {
        pageCount = value;
    }

    public int GetSequenceNumber()
    {
        return sequenceNumber;
    }

    public void SetSequenceNumber(int value)
    {
        sequenceNumber = value;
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
    /// Bit value 2; any other bits in the byte are ignored by this test.
    /// </summary>
    public bool IsHidden()
    {
        return (GetFlags() & 2) != 0;
    }

    public bool IsReadOnly()
    {
        return (GetFlags() & 1) != 0;
    }

    public bool IsEncrypted()
    {
        return (GetFlags() & 4) != 0;
    }
}
