/// <summary>
/// Holds a value together with a label.
/// </summary>
internal sealed class Layout3
{
    /// <summary>
    /// source is fixed at construction because its setter is private, while label can be replaced
    /// later through SetLabel; neither value is checked for null.
    /// </summary>
    private CssValue source;
    private string label;

    public Layout3(CssValue value, string text)
    {
        SetSource(value);
        SetLabel(text);
    }

    internal CssValue GetSource()
    {
        Layout3 layout = this;
        return layout.source;
    }

    private void SetSource(CssValue value)
    {
        source = value;
    }

    internal string GetLabel()
    {
        Layout3 layout = this;
        return layout.label;
    }

    internal void SetLabel(string text)
    {
        label = text;
    }
}
