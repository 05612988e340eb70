/// <summary>
/// A mutable record of a display kind, a name, a source text and a content level. The parameterless
/// constructor sets the level to its default. The three-argument constructor chains to it and then
/// stores the other values through their setters without validation, so null strings are kept.
/// </summary>
internal sealed class TextStyleInfo
{
    private DisplayMode m_kind;

    private string m_name;

    private string m_source;

    private ContentFormat m_level;

    public TextStyleInfo()
    {
        Level(default(ContentFormat));
    }

    public TextStyleInfo(DisplayMode kind, string name, string source)
        : this()
    {
        Kind(kind);
        Name(name);
        Source(source);
    }

    public DisplayMode Kind()
    {
        return this.m_kind;
    }

    public void Kind(DisplayMode value)
    {
        this.m_kind = value;
    }

    public string Name()
    {
        return this.m_name;
    }

    public void Name(string value)
    {
        this.m_name = value;
    }

    public string Source()
    {
        return this.m_source;
    }

    public void Source(string value)
    {
        this.m_source = value;
    }

    public ContentFormat Level()
    {
        return this.m_level;
    }

    public void Level(ContentFormat value)
    {
        this.m_level = value;
    }
}
