/// <summary>
/// Holds a format, a title, an author and a response encoding as plain get/set pairs with no
/// validation. The parameterless constructor sets the encoding to ResponseFormat.Xml. The
/// three-argument constructor chains to it first, so the encoding starts as Xml while format, title
/// and author come from the caller. Title and author stay null until they are set.
/// </summary>
internal sealed class ConvertSettings
{
    private RuntimeEnvironment format;
    private string title;
    private string author;
    private ResponseFormat encoding;

    public ConvertSettings()
    {
        SetEncoding(ResponseFormat.Xml);
    }

    public ConvertSettings(RuntimeEnvironment format, string title, string author) : this()
    {
        SetFormat(format);
        SetTitle(title);
        SetAuthor(author);
    }

    public RuntimeEnvironment GetFormat()
    {
        return format;
    }

    public void SetFormat(RuntimeEnvironment value)
    {
        format = value;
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

    public ResponseFormat GetEncoding()
    {
        return encoding;
    }

    public void SetEncoding(ResponseFormat value)
    {
        encoding = value;
    }
}
