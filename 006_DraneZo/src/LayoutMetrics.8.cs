/// <summary>
/// Mutable integer record of layout size, vertical metrics, line gap, side bearings and advance.
/// </summary>
sealed class LayoutMetrics
{
    public int Width;

    public int Height;

    public int Ascent;

    public int Descent;

    public int LineGap;

    public int LeftBearing;

    public int RightBearing;

    public int Advance;
}
