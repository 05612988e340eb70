/// <summary>
/// Offset paired with a record header
/// </summary>
internal sealed class Detail
{
    /// <summary>
    /// The default is 0 with a null target until the setters are called.
    /// </summary>
    private long offset;
    private RecordHeader target;

    public Detail()
    {
    }

    /// <summary>
    /// Gets the offset
    /// </summary>
    public long Offset()
    {
        return offset;
    }

    /// <summary>
    /// Sets the offset
    /// </summary>
    public void SetOffset(long value)
    {
        offset = value;
    }

    /// <summary>
    /// Gets the record header
    /// </summary>
    public RecordHeader Target()
    {
        return target;
    }

    /// <summary>
    /// Sets the record header
    /// </summary>
    public void SetTarget(RecordHeader value)
    {
        target = value;
    }
}
