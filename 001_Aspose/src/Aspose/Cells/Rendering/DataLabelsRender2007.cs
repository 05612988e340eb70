/*
 * Data-label renderer for 2007-style charts. It wraps a ChartFrameRender2007 and finds the labels'
 * series from the frame's parent, which may be a series or a single point.
 */
namespace Aspose.Cells.Rendering
{
	using System.Drawing;

	using Aspose.Cells.Charts;
	

	internal class DataLabelsRender2007 : DataLabelsRender
	{
		internal PointF AdjustPoint = PointF.Empty;
		internal bool SpecialAligned = false;

		internal DataLabelsRender2007(ChartRender2007 chart, object parent, AreaParentTypeChart areaParentType)
		{
			this.chartFrame = new ChartFrameRender2007(chart, parent, areaParentType, LineParentTypeChart.DataLabel);
		}
		internal ChartFrameRender2007 ChartFrameInternal => (ChartFrameRender2007)this.chartFrame;
		/// <summary>
		/// Returns null when the parent is neither a SeriesRender2007 nor a ChartPointRender2007.
		/// For a point, the series is reached through its point collection.
		/// </summary>
		protected override SeriesRender GetSeriesChartByParent()
		{
			SeriesRender seriesRender = null;
			if (this.chartFrame.Parent is SeriesRender2007)
			{
				seriesRender = (SeriesRender2007) this.chartFrame.Parent;
			}
			else if (this.chartFrame.Parent is ChartPointRender2007)
			{
				seriesRender = ((ChartPointRender2007) this.chartFrame.Parent).ChartPoints.ASeries;
			}
			return seriesRender;
		}
	}
}
