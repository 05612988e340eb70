/*
 * Measures and paints the display-unit label through a ChartFrameRender2007 whose area formatting
 * is switched off in the constructor. GetDisplayUnitSize measures the label text and writes that
 * size into the frame's DefaultRect. Render paints the frame and then draws the label into the
 * frame's ActualRect. When the unit type is None or the label is hidden, Render draws nothing and
 * the measured size is zero.
 */
namespace Aspose.Cells.Rendering
{
	using System;
	using System.Drawing;

	using Aspose.Cells.Charts;
	

	internal class DisplayUnitRender2007 : DisplayUnitRender
	{
		internal DisplayUnitRender2007(ChartRender chart, object parent, AreaParentTypeChart areaParentType)
		{
			this.chartFrame = new ChartFrameRender2007((ChartRender2007)chart, parent, AreaParentTypeChart.DisplayUnit, LineParentTypeChart.DisplayUnit);
			chartFrame.Area.Formatting = FormattingTypeChart.None;
		}
		internal ChartFrameRender2007 ChartFrameInternal => (ChartFrameRender2007)this.chartFrame;
		internal void Render()
		{
			ChartFrameRender2007 chartFrameRender2007 = (ChartFrameRender2007) this.chartFrame;
			if (this.DisplayUnitType != DisplayUnitType.None && this.IsShown)
			{
				chartFrameRender2007.Paint();
				// For 100%-stacked chart types the frame is painted but no label text is drawn.
				// Every other type draws the label with its rotation, alignment, vertical type and
				// direction.
				switch (chartFrameRender2007.Chart.Type)
				{
					case ChartTypeChart.Area100PercentStacked:
					case ChartTypeChart.Area3D100PercentStacked:
					case ChartTypeChart.Bar100PercentStacked:
					case ChartTypeChart.Bar3D100PercentStacked:
					case ChartTypeChart.Column100PercentStacked:
					case ChartTypeChart.Column3D100PercentStacked:
					case ChartTypeChart.Cone100PercentStacked:
					case ChartTypeChart.ConicalBar100PercentStacked:
					case ChartTypeChart.Cylinder100PercentStacked:
					case ChartTypeChart.CylindricalBar100PercentStacked:
					case ChartTypeChart.Line100PercentStacked:
					case ChartTypeChart.Line100PercentStackedWithDataMarkers:
					case ChartTypeChart.Pyramid100PercentStacked:
					case ChartTypeChart.PyramidBar100PercentStacked:
					{
						break;
					}
					default:
					{
						TextHelperChart2007.RenderText(chartFrameRender2007.Chart.Graphics, this.chartFrame.ActualRect, this.Label, this.Rotation, this.chartFrame.Font, this.chartFrame.FontColor, this.TextHorizontalAlignment, this.TextVerticalAlignment, this.VertType, this.TextDirection);
						break;
					}
				}
			}
		}
		internal Size GetDisplayUnitSize(SizeF layout)
		{
			ChartFrameRender2007 chartFrameRender2007 = (ChartFrameRender2007) this.chartFrame;
			Size empty = new Size(0, 0);
			if (this.DisplayUnitType != DisplayUnitType.None && this.IsShown)
			{
				empty = TextHelperChart2007.GetTextBorderSize(chartFrameRender2007.Chart.Graphics, this.Label, this.Rotation, this.chartFrame.Font, layout, this.TextHorizontalAlignment, this.TextVerticalAlignment, this.VertType, chartFrameRender2007.Chart.IsCallByPdf);
			}
			// The size is written back even when it is zero, so a hidden label leaves a zero-sized
			// default rectangle.
			chartFrameRender2007.DefaultRect.Size = empty;
			return empty;
		}
	}
}
