/// <summary>
/// Plain mutable pair of a long start offset and a caption with no checks; unset fields read as 0
/// and null.
/// </summary>
internal sealed class RecordInfo
{
    private long startOffset;
    private string caption;

    public long GetStartOffset()
    {
        return startOffset;
    }

    public void SetStartOffset(long value)
    {
        startOffset = value;
    }

    public string GetCaption()
    {
        return caption;
    }

    public void SetCaption(string value)
    {
        caption = value;
    }
}
