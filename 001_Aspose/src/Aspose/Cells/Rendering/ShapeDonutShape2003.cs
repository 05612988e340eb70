/*
 * Builds a donut path from an outer ellipse over the full size and an inner ellipse inset by the
 * first adjust value, both in one path.
 */
using System.Drawing.Drawing2D;
using System;
using System.Drawing;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// ShapeDonutShape2003。
    /// </summary>
    internal class ShapeDonutShape2003 : BaseShape
    {
        /// <summary>
        /// 创建圆环图
        /// </summary>
        internal ShapeDonutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// 形状图层
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // The rectangle argument is not read; size comes from OriginalRect and position from
            // the offsets.
            float x = _offsetX;
            float y = _offsetY;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            float adjustValue = 0f;
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                // The adjust value becomes a fraction of width and height; the default is 0.25.
                adjustValue = Convert.ToSingle(((AgdShape)(_shape.Geometry.AdjustValues[0])).Value) / BaseShape.Proportion;
            }
            else
            {
                adjustValue = 0.25f;
            }
            GraphicsPath gp = new GraphicsPath();
            RectangleF ell = new RectangleF(x, y, width, height);

            gp.AddEllipse(ell);
            // Each side is inset by adjustValue times the width horizontally and times the height
            // vertically. Example: width 100 with 0.25 leaves an inner ellipse 50 wide. Under
            // GraphicsPath's default alternate fill mode, the inner ellipse is a hole when the
            // path is filled.
            ell.Inflate(-adjustValue * width, -adjustValue * height);
            gp.AddEllipse(ell);

            return gp;
        }
    }
}
