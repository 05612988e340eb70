/// <summary>
/// Holds display settings for a view (level, title, theme, width, height and a legend format) as
/// plain get and set pairs with no validation.
/// </summary>
internal sealed class ViewState3
{
    private int level;

    private string title;

    private StyleKind3 theme;
    private int width;
    private int height;

    private CharFormat legend;

    /// <summary>
    /// Starts with the default theme, a width of 222 and a fresh CharFormat legend. Level and
    /// height stay at 0 and the title stays null until they are set.
    /// </summary>
    public ViewState3()
    {
        SetTheme(default(StyleKind3));
        SetWidth(222);
        SetLegend(new CharFormat());
    }

    public int GetLevel()
    {
        return this.level;
    }

    public void SetLevel(int value)
    {
        this.level = value;
    }

    public string GetTitle()
    {
        return this.title;
    }

    public void SetTitle(string value)
    {
        this.title = value;
    }

    public StyleKind3 GetTheme()
    {
        return this.theme;
    }

    public void SetTheme(StyleKind3 value)
    {
        this.theme = value;
    }

    public int GetWidth()
    {
        return this.width;
    }

    public void SetWidth(int value)
    {
        this.width = value;
    }

    public int GetHeight()
    {
        return this.height;
    }

    public void SetHeight(int value)
    {
        this.height = value;
    }

    public CharFormat GetLegend()
    {
        return this.legend;
    }

    public void SetLegend(CharFormat value)
    {
        this.legend = value;
    }
}
