/// <summary>
/// Immutable value holding a name, width, FontStyle3, ITypedObject and spacing, all set only by the
/// constructor and read through getters; a default instance has null name and style and zero width
/// and spacing.
/// </summary>
internal struct PageInfo2
{
    private readonly string name;
    private readonly float width;
    private readonly FontStyle3 color;
    private readonly ITypedObject style;
    private readonly float spacing;

    internal PageInfo2(string name, float width, FontStyle3 color, ITypedObject style, float spacing)
    {
        this.name = name;
        this.width = width;
        this.color = color;
        this.style = style;
        this.spacing = spacing;
    }

    internal string GetName()
    {
        return name;
    }

    internal float GetWidth()
    {
        return width;
    }

    internal FontStyle3 GetColor()
    {
        return color;
    }

    internal ITypedObject GetStyle()
    {
        return style;
    }

    internal float GetSpacing()
    {
        return spacing;
    }
}
