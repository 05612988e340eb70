/// <summary>
/// Abstract base holding one content payload, either a Context4 or a SourceDocument depending on
/// which constructor runs, plus a collapsed flag fixed at construction. The setters are private, so
/// afterwards the values can only be read, and the payload the chosen constructor does not set
/// keeps its default.
/// </summary>
internal abstract class ContentBase
{
    private Context4 text;

    private SourceDocument image;

    private bool collapsed;

    protected ContentBase(Context4 styleDeclaration, bool computed)
    {
        SetText(styleDeclaration);
        SetCollapsed(computed);
    }

    protected ContentBase(SourceDocument renderingStyleDeclaration, bool computed)
    {
        SetImage(renderingStyleDeclaration);
        SetCollapsed(computed);
    }

    public Context4 GetText()
    {
        return text;
    }

    private void SetText(Context4 value)
    {
        text = value;
    }

    public SourceDocument GetImage()
    {
        return image;
    }

    private void SetImage(SourceDocument value)
    {
        image = value;
    }

    internal bool IsCollapsed()
    {
        return collapsed;
    }

    private void SetCollapsed(bool value)
    {
        collapsed = value;
    }
}
