/// <summary>
/// Pairs a CssValue3 with a name; the source is set only by the constructor, while the name can be
/// replaced later through SetName.
/// </summary>
internal sealed class SourceReference
{
    private CssValue3 source;
    private string name;

    public SourceReference(CssValue3 aProcessor, string aRelativeUri)
    {
        SetSource(aProcessor);
        SetName(aRelativeUri);
    }

    internal CssValue3 GetSource()
    {
        return source;
    }

    private void SetSource(CssValue3 value)
    {
        source = value;
    }

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }
}
