/// <summary>
/// Holds a length, a title and an ItemCollection behind getter and setter methods. The collection
/// starts as a new instance, the title starts null and the length starts at zero, and each setter
/// stores whatever it receives, including null.
/// </summary>
internal sealed class ConversionState2
{
    private long length;
    private string title;
    private ItemCollection source;

    public ConversionState2()
    {
        source = new ItemCollection();
    }

    public long GetLength()
    {
        return length;
    }

    public void SetLength(long value)
    {
        length = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public ItemCollection GetSource()
    {
        return source;
    }

    public void SetSource(ItemCollection value)
    {
        source = value;
    }
}
