/// <summary>
/// A plain mutable holder for an element's size, scale, text and visibility settings, used only
/// through paired Get/Set methods that store values exactly as given, with no validation or change
/// notification.
/// </summary>
internal sealed class ElementOptions
{
    private long width;
    private long height;
    private decimal scale;
    private string label;
    private string caption;
    private string tooltip;
    /// <summary>
    /// Defaults to false, so a new instance reports itself hidden until SetVisible(true) is called;
    /// the numeric fields start at zero and the strings at null.
    /// </summary>
    private bool visible;

    public long GetWidth()
    {
        return width;
    }

    public void SetWidth(long value)
    {
        width = value;
    }

    public long GetHeight()
    {
        return height;
    }

    public void SetHeight(long value)
    {
        height = value;
    }

    public decimal GetScale()
    {
        return scale;
    }

    public void SetScale(decimal value)
    {
        scale = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetCaption()
    {
        return caption;
    }

    public void SetCaption(string value)
    {
        caption = value;
    }

    public string GetTooltip()
    {
        return tooltip;
    }

    public void SetTooltip(string value)
    {
        tooltip = value;
    }

    public bool GetVisible()
    {
        return visible;
    }

    public void SetVisible(bool value)
    {
        visible = value;
    }
}
