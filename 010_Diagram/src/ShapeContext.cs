/// <summary>
/// Mutable holder for scale, size, fill, outline, shadow, border, glyph, text and style settings,
/// tied to the DocumentContext given at construction. ApplyTo hands the holder to a ContentVisitor.
/// </summary>
internal sealed class ShapeContext
{
    /// <summary>
    /// Numeric settings default to zero and reference-type settings to null until they are set.
    /// </summary>
    private double scale;

    private int width;

    private int height;

    private FillInfo fill;

    private OutlineInfo outline;

    private ShadowInfo shadow;

    private BorderInfo border;

    private NamedReference glyph;

    private DocumentContext owner;

    /// <summary>
    /// Text starts as an empty string rather than null, and style is created up front, so both
    /// getters return usable values before any setter runs.
    /// </summary>
    private string text = string.Empty;

    private ItemCollection2 style = new ItemCollection2();

    public ShapeContext(DocumentContext stream)
    {
        // Owner has no setter, so it always stays the context passed here.
        owner = stream;
    }

    public ItemCollection2 Style()
    {
        return style;
    }

    public string Text()
    {
        return text;
    }

    public void Text(string value)
    {
        text = value;
    }

    public double Scale()
    {
        return scale;
    }

    public void Scale(double value)
    {
        scale = value;
    }

    public int Width()
    {
        return width;
    }

    public void Width(int value)
    {
        width = value;
    }

    public int Height()
    {
        return height;
    }

    public void Height(int value)
    {
        height = value;
    }

    public FillInfo Fill()
    {
        return fill;
    }

    public void Fill(FillInfo value)
    {
        fill = value;
    }

    public OutlineInfo Outline()
    {
        return outline;
    }

    public void Outline(OutlineInfo value)
    {
        outline = value;
    }

    public ShadowInfo Shadow()
    {
        return shadow;
    }

    public void Shadow(ShadowInfo value)
    {
        shadow = value;
    }

    public BorderInfo Border()
    {
        return border;
    }

    public void Border(BorderInfo value)
    {
        border = value;
    }

    public NamedReference Glyph()
    {
        return glyph;
    }

    public void Glyph(NamedReference value)
    {
        glyph = value;
    }

    public DocumentContext Owner()
    {
        return owner;
    }

    public void ApplyTo(ContentVisitor e, int arg)
    {
        // Double dispatch: the visitor's VisitDn receives this context together with arg.
        e.VisitDn(this, arg);
    }
}
