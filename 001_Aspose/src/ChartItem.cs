/// <summary>
/// Typed view of a chart style entry: its accessors cast the inherited styleSource, bvic and
/// extraStyle fields to chart types, and ApplyStyle passes color through
/// GeometryHelpers.ToGrayscale, then calls two methods on bvic when it is set.
/// </summary>
internal sealed class ChartItem : TextStyleBase
{
    internal ChartItem(ChartElement parent, object o, int ix) : base(parent, o, ix) { }
    internal ChartContext2 GetHyv() { return (ChartContext2)styleSource; }
    internal ChartSeries GetFrt() { return (ChartSeries)bvic; }
    internal void SetFrt(ChartSeries v) { bvic = v; }
    internal SeriesChartPart GetHwu() { return (SeriesChartPart)extraStyle; }
    internal void SetHwu(SeriesChartPart v) { extraStyle = v; }

    internal override void ApplyStyle()
    {
        color = GeometryHelpers.ToGrayscale(color);
        if (bvic != null)
        {
            bvic.aqfb().acpr();
            bvic.aqev().bgxs();
        }
    }
}
