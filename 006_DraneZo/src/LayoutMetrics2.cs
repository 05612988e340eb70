/// <summary>
/// Mutable integer metrics: ascent, descent, line gap, bounding box corners and advance width.
/// </summary>
internal sealed class LayoutMetrics2
{
    public int Ascent;
    public int Descent;
    public int LineGap;
    public int XMin;
    public int YMin;
    public int XMax;
    public int YMax;
    public int AdvanceWidth;
}
