/*
 * 2007-style data table renderer whose font and font color fall back to chart defaults. Font color
 * stays automatic until anything assigns FontColor. While automatic, it reads lt1 for style
 * indexes above 40 and dk1 otherwise.
 */
namespace Aspose.Cells.Rendering
{
	internal class ChartDataTableRender2007 : ChartDataTableRender
	{
		private bool isAutoFontColor;

		internal ChartRender2007 Chart => (ChartRender2007)(object)chart;

		internal override System.Drawing.Font Font
		{
			get
			{
				// The first read creates the font from the chart font and copies the chart area's
				// font color. That assignment also ends automatic font coloring.
				if (font == null)
				{
					font = UtilDrawing.CreateFont(chart.Font);
					FontColor = Chart.ChartArea.FontColor;
				}
				return font;
			}
			set
			{
				font = value;
			}
		}

		internal override System.Drawing.Color FontColor
		{
			get
			{
				if (isAutoFontColor)
				{
					if (Chart.StyleIndex > 40)
					{
						return Chart.Themes.ThemeColors.GetSchemeColor("lt1");
					}
					return Chart.Themes.ThemeColors.GetSchemeColor("dk1");
				}
				return fontColor;
			}
			set
			{
				// Any assignment, including the one inside the Font getter, permanently turns off
				// automatic font color.
				isAutoFontColor = false;
				fontColor = value;
			}
		}

		internal LineRender2007 BorderInternal => (LineRender2007)(object)border;

		internal LegendEntrieCollectionRender2007 LegendEntries => (LegendEntrieCollectionRender2007)(object)entries;

		internal ChartDataTableRender2007(ChartRender chart)
			: base(chart)
		{
			isAutoFontColor = true;
			// fontColor is preset to dk1, but while isAutoFontColor is true the getter computes
			// its own color instead.
			fontColor = ((ChartRender2007)(object)chart).Themes.ThemeColors.GetSchemeColor("dk1");
			border = new LineRender2007(chart, LineParentTypeChart.DataTable);
			entries = new LegendEntrieCollectionRender2007(chart);
		}
	}
}
