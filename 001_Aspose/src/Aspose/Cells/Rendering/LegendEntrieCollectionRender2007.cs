/*
 * Legend entry collection for 2007-style charts. Add builds a LegendEntryRender2007 tied to the
 * chart's legend for the given index, appends it and returns it.
 */
namespace Aspose.Cells.Rendering
{
	internal class LegendEntrieCollectionRender2007 : LegendEntrieCollectionRender
	{
		internal LegendEntrieCollectionRender2007(ChartRender chart) : base(chart)
		{
		}
		/// <summary>
		/// Entries are appended in call order. The index is only passed to the entry's constructor
		/// as its id.
		/// </summary>
		internal override LegendEntryRender Add(int index)
		{
			ChartRender2007 chartRender = (ChartRender2007)this.chart;
			LegendEntryRender2007 legendEntryRender = new LegendEntryRender2007(chartRender, chartRender.LegendInternal, index);
			this.InnerList.Add(legendEntryRender);
			return legendEntryRender;
		}
	}
}
