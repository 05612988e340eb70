/// <summary>
/// Series item of a chart collection: the constructor keeps the ChartElement cast to ChartContext2,
/// creates an ElementRenderer whose bgxg() value gets 2.0, and a ChartLabel of kind Series; the
/// getters cast base fields zdy, zdx and zej back to concrete types.
/// </summary>
internal sealed class SeriesChartPart : CollectionItem
{

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ChartContext2 chartContext;

    internal SeriesChartPart(ChartElement cs, ItemCollection6 border)
        : base(cs, border)
    {
        chartContext = (ChartContext2)cs;
        zdy = new ElementRenderer(cs);
        zdy.bgxg().aeqe(2.0);
        zej = new ChartLabel(
            (ChartContext2)cs, this, ElementKind2.Series);
    }

    internal ElementRenderer GetChart()
    {
        return (ElementRenderer)zdy;
    }

    internal ItemCollection8 GetSheet()
    {
        return (ItemCollection8)zdx;
    }

    internal ChartContext2 GetSource()
    {
        return chartContext;
    }

    internal ChartLabel GetAnchor()
    {
        return (ChartLabel)zej;
    }

    /// <summary>
    /// Found by a search of the owning collection's inner list, so it follows inserts and removals.
    /// </summary>
    internal int GetIndex()
    {
        return GetSheet().GetInnerList().IndexOf(this);
    }
}
