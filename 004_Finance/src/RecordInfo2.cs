/// <summary>
/// Holds a timestamp, a label and an EntryCollection of details behind plain getters and setters.
/// Details starts as a new empty collection, the label as null and the timestamp as 0.
/// </summary>
internal sealed class RecordInfo2
{
    private long timestamp;

    private string label;

    private EntryCollection details;

    public RecordInfo2()
    {
        this.details = new EntryCollection();
    }

    public long GetTimestamp()
    {
        return this.timestamp;
    }

    public void SetTimestamp(long value)
    {
        this.timestamp = value;
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }

    public EntryCollection GetDetails()
    {
        return this.details;
    }

    public void SetDetails(EntryCollection value)
    {
        this.details = value;
    }
}
