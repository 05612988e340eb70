#pragma warning disable
internal sealed class OptionValues
{
    private long limit;

    private long offset;

    private decimal scale;

    private string title;

    private string author;

    private string description;

    private bool isEnabled;

    public OptionValues()
    {
    }

    public long GetLimit()
    {
        return limit;
    }

    public void SetLimit(long value)
    {
        limit = value;
    }

    public long GetOffset()
    {
        return offset;
    }

    public void SetOffset(long value)
    {
        offset = value;
    }

    public decimal GetScale()
    {
        return scale;
    }

    public void SetScale(decimal value)
    {
        scale = value;
    }

    public string GetTitle()
    {
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public string GetAuthor()
    {
        return author;
    }

    public void SetAuthor(string value)
    {
        author = value;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }

}
