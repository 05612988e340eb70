/// <summary>
/// IPointProvider with a double minimum and maximum, a settable value, a GlyphRun range and an xu
/// segment.
/// </summary>
internal interface IRangeValue : IPointProvider
{
    GlyphRun GetRange();
    double GetMinimum();
    double GetMaximum();
    void SetValue(double value);
    xu GetSegment();

    string ToString();
}
