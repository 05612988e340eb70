/// <summary>
/// Mutable holder for five text properties (title, author, creator, producer, keywords), a width, a
/// flag and an X/Y offset. Each field has a plain getter and setter with no checks. Until they are
/// set, the strings are null, the numbers are 0 and the flag is false, so callers must handle unset
/// values themselves.
/// </summary>
internal sealed class ConfigurationData
{
    private string title;
    private string author;
    private string creator;
    private string producer;
    private string keywords;
    private double width;
    private bool flagged;
    private double offsetX;
    private double offsetY;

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

    public string GetCreator()
    {
        return creator;
    }

    public void SetCreator(string value)
    {
        creator = value;
    }

    public string GetProducer()
    {
        return producer;
    }

    public void SetProducer(string value)
    {
        producer = value;
    }

    public string GetKeywords()
    {
        return keywords;
    }

    public void SetKeywords(string value)
    {
        keywords = value;
    }

    public double GetWidth()
    {
        return width;
    }

    public void SetWidth(double value)
    {
        width = value;
    }

    public bool GetFlagged()
    {
        return flagged;
    }

    public void SetFlagged(bool value)
    {
        flagged = value;
    }

    public double GetOffsetX()
    {
        return offsetX;
    }

    public void SetOffsetX(double value)
    {
        offsetX = value;
    }

    public double GetOffsetY()
    {
        return offsetY;
    }

    public void SetOffsetY(double value)
    {
        offsetY = value;
    }
}
