/// <summary>
/// Layout item that keeps glyph metrics passed at construction, including Width (also given to the
/// base constructor), Stride, Format and Option, and exposes them through getters.
/// </summary>
internal sealed class GlyphMetrics3 : LayoutItem4
{
    public int Stride;

    public float OffsetX;

    public float OffsetY;

    public float Scale;

    public int Width;

    public int Format;

    public int Option;

    public GlyphMetrics3(
        SessionOptions a,
        float b,
        float c,
        float d,
        string e,
        int f,
        int g,
        int h,
        int i
    )
        : base(a, f, b, c, d)
    {
        Stride = g;
        Width = f;
        Format = i;
        // Format 75 always forces Option to 0, whatever value h carries.
        if (i == 75)
        {
            h = 0;
        }
        Option = h;
    }

    public int GetSpacing()
    {
        return Spacing;
    }

    public int GetStride()
    {
        return Stride;
    }

    public int GetFormat()
    {
        return Format;
    }

    public int GetOption()
    {
        return Option;
    }
}
