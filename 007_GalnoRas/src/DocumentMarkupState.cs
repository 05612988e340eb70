/// <summary>
/// Holds the state of one markup entry: optional start and end offsets, a ResourceInfo format, a
/// SubscriptionItemList of options, a numeric id and a label, each read and written through its
/// get/set pair.
/// </summary>
internal sealed class DocumentMarkupState
{
    private long? startOffset;

    private long? endOffset;

    private ResourceInfo format;

    private SubscriptionItemList options;

    private long id;

    private string label;

    public DocumentMarkupState()
    {
        // Options begin as an empty list, so GetOptions is non-null unless SetOptions stores null.
        options = new SubscriptionItemList();
    }

    public long? GetStartOffset()
    {
        return startOffset;
    }

    public void SetStartOffset(long? value)
    {
        startOffset = value;
    }

    public long? GetEndOffset()
    {
        return endOffset;
    }

    public void SetEndOffset(long? value)
    {
        endOffset = value;
    }

    public ResourceInfo GetFormat()
    {
        return format;
    }

    public void SetFormat(ResourceInfo value)
    {
        format = value;
    }

    public SubscriptionItemList GetOptions()
    {
        return options;
    }

    public void SetOptions(SubscriptionItemList value)
    {
        options = value;
    }

    public long GetId()
    {
        return id;
    }

    public void SetId(long value)
    {
        id = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }
}
