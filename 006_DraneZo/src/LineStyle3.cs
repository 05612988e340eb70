/// <summary>
/// Pairs a ColorValue9 with a float width. Both are set by the constructor and can be changed
/// later, so the Transparent initializer is always replaced by the constructor's value.
/// </summary>
internal sealed class LineStyle3
{
    private float lineWidth;

    private ColorValue9 lineCap = ColorValue9.Transparent;

    public LineStyle3(ColorValue9 _fontStyle, float _accent)
    {
        lineCap = _fontStyle;
        lineWidth = _accent;
    }

    public ColorValue9 GetLineCap()
    {
        return lineCap;
    }

    public void SetLineCap(ColorValue9 fontStyle)
    {
        lineCap = fontStyle;
    }

    public float GetLineWidth()
    {
        return lineWidth;
    }

    public void SetLineWidth(float _accent)
    {
        lineWidth = _accent;
    }
}
