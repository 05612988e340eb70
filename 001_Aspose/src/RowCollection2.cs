/// <summary>
/// CreateItem builds a LegendEntry2 from the ChartTitle in aumt, its overlay and c, then appends
/// and returns it.
/// </summary>
internal sealed class RowCollection2 : ChartGroupTarget
{
    internal RowCollection2(ChartElement c) : base(c)
    {
    }

    internal override TextStyleBase CreateItem(int c)
    {
        ChartTitle gg = (ChartTitle)(object)this.aumt;
        LegendEntry2 f = new LegendEntry2(gg, gg.GetOverlay(), c);
        this.InnerList.Add(f);
        return f;
    }
}
