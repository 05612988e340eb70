/*
 * Error-bar renderer for 2007-style charts. It creates its line with the ErrorBar parent type,
 * picks the axis the bars are measured against, and computes a standard-error amount from the
 * series' plotted y values.
 */
namespace Aspose.Cells.Rendering
{
	using System;
	using System.Collections;
	using Aspose.Cells.Charts;
	using Aspose.Cells.FormulaModel;
	

	internal class ErrorBarRender2007 : ErrorBarRender
	{
		public ErrorBarRender2007(ChartRender chart, SeriesRender parent) : base(parent)
		{
			this.border = new LineRender2007(chart, LineParentTypeChart.ErrorBar);
		}
		/// <summary>
		/// Returns null when there is no parent series. Otherwise yDirection picks the value axis
		/// over the category axis, and PlotOnSecondAxis picks the secondary pair.
		/// </summary>
		internal AxisRender2007 GetAxis()
		{
			if (this.parent == null)
			{
				return null;
			}
			ChartRender2007 chart = ((SeriesRender2007)this.parent).Chart;
			if (this.parent.PlotOnSecondAxis)
			{
				if (this.yDirection)
				{
					return chart.Value2AxisInternal;
				}
				return chart.Category2AxisInternal;
			}
			else
			{
				if (this.yDirection)
				{
					return chart.ValueAxisInternal;
				}
				return chart.CategoryAxisInternal;
			}
		}
		/// <summary>
		/// Collects the y values of the first count points, skipping null and not-plotted points,
		/// so the array can be shorter than count.
		/// </summary>
		private double[] GetStdevArray(ChartPointCollectionRender2007 points, int count)
		{
			ArrayList arrayList = new ArrayList();
			for (int i = 0; i < count; i++)
			{
				ChartPointRender2007 internalChartPoint = points.getInternalChartPoint(i);
				if (internalChartPoint != null && !internalChartPoint.NotPlotted)
				{
					arrayList.Add(internalChartPoint.YValue);
				}
			}
			double[] array = new double[arrayList.Count];
			for (int j = 0; j < arrayList.Count; j++)
			{
				array[j] = (double)arrayList[j];
			}
			return array;
		}
		/// <summary>
		/// Divides SimpleStatisticsCalculator.Stdev by the square root of the number of plotted
		/// points. For example, if Stdev returns 2 for three points, the amount is 2/√3 ≈ 1.155.
		/// </summary>
		internal double GetStdErrorAmount(ChartPointCollectionRender2007 points, int count)
		{
			double[] stdevArray = GetStdevArray(points, count);
			return SimpleStatisticsCalculator.Stdev(stdevArray, 0, stdevArray.Length) / System.Math.Sqrt(stdevArray.Length);
		}
	}
}
