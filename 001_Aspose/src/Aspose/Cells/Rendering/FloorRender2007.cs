/*
 * Floor renderer for 2007-style charts. It creates its border and area with Floor parent types and
 * starts both on automatic formatting with no explicit colour.
 */
namespace Aspose.Cells.Rendering
{
	using System.Drawing;

	using Aspose.Cells.Charts;
	

	internal class FloorRender2007 : FloorRender
	{
		internal FloorRender2007(ChartRender2007 chart)
		{
			this.border = new LineRender2007(chart, LineParentTypeChart.Floor);
			this.area = new AreaRender2007(chart, this, AreaParentTypeChart.Floor);
			this.area.Formatting = FormattingTypeChart.Automatic;
            this.area.ForegroundColor = Color.Empty;
			this.border.Formatting = FormattingTypeChart.Automatic;
			this.border.Color = Color.Empty;
			
		}
		internal LineRender2007 BorderInternal => (LineRender2007)this.border;
		internal AreaRender2007 AreaInternal => (AreaRender2007)this.area;
	}
}
