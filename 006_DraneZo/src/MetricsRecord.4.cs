/// <summary>
/// Mutable class of eight integer font metrics: ascent, descent, leading, heights, width and
/// baseline.
/// </summary>
internal sealed class MetricsRecord {
    public int Ascent;
    public int Descent;
    public int Leading;
    public int CapHeight;
    public int XHeight;
    public int Width;
    public int Height;
    public int Baseline;
}
