/*
 * Fills a rectangle with the interior of a chart element. Paint draws nothing when Formatting is
 * None; otherwise GetBrush builds either a fill-format brush shaped to the rectangle or a solid
 * brush in the foreground colour, and Paint disposes that brush once the fill is done. New
 * instances start white on white with automatic formatting.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Rendering.Util;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Represents the interior of a given chart element.
    /// </summary>
    class AreaRender2003 : AreaRender
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private ChartRender2003 _chart;

        internal AreaRender2003(ChartRender2003 chart)
        {
            _chart = chart;
            _foregroundColor = Color.White;
            _backgroundColor = Color.White;
            _formatting = FormattingTypeChart.Automatic;
        }

        /// <summary>
        /// Gets the chart object.
        /// </summary>
        internal ChartRender2003 Chart => _chart;

        /// <summary>
        /// Draws onto the owning chart's Graphics, so the chart must already have one when this
        /// runs.
        /// </summary>
        internal void Paint(RectangleF rect)
        {
            if (Formatting != FormattingTypeChart.None)
            {
                using (Brush brush = GetBrush(rect))
                {
                    Chart.Graphics.FillRectangle(brush, rect);
                }
            }
        }

        /// <summary>
        /// Returns a new brush that the caller must dispose. With a fill format, the rectangle is
        /// wrapped in a temporary path so the fill format can size its brush to it.
        /// </summary>
        private Brush GetBrush(RectangleF rect)
        {
            Brush brush = null;
            if (IsFillFormat)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddRectangle(rect);

                    brush = this.FillFormatInternal.GetBrush(path, false, 1);
                }
            }
            else
            {
                brush = new SolidBrush(this.ForegroundColor);
            }
            return brush;
        }
    }
}
