/// <summary>
/// Holds the identifier, offset and length fixed at construction; only the description can be
/// changed later, and it stays null until set.
/// </summary>
internal sealed class SegmentInfo
{
    private string identifier;
    private long offset;
    private long length;
    private string description;

    public SegmentInfo(string identifier, long offset, long length)
    {
        this.identifier = identifier;
        this.offset = offset;
        this.length = length;
    }

    public string GetIdentifier()
    {
        return identifier;
    }

    public long GetOffset()
    {
        return offset;
    }

    public long GetLength()
    {
        return length;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }
}
