/// <summary>
/// A mutable holder for a settings collection, an offset and a label. Settings start as an empty
/// collection, and the setter stores whatever reference it is given, null included.
/// </summary>
internal class ContextHolder
{
    private ItemCollection5 settings;
    private long offset;
    private string label;

    public ContextHolder()
    {
        this.settings = new ItemCollection5();
    }

    public ItemCollection5 GetSettings()
    {
        return this.settings;
    }

    public void SetSettings(ItemCollection5 value)
    {
        this.settings = value;
    }

    public long GetOffset()
    {
        return this.offset;
    }

    public void SetOffset(long value)
    {
        this.offset = value;
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }
}
