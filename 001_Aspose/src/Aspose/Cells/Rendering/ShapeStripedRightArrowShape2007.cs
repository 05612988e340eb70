/*
 * Draws a striped right arrow directly: two thin bars on the left, followed by a block arrow whose
 * shaft is as tall as the bars. All sizes come from the shape's width, its height and two adjust
 * values, and the bar widths and gaps scale with the smaller side. The fill brush is built over
 * the full bounding box, so a gradient spans the bars and the arrow together.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{
	class ShapeStripedRightArrowShape2007:BaseShape
	{
		#region 构造函数
		internal ShapeStripedRightArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape):base(g, x, y, shape){}
		#endregion
		#region 方法

		internal override void DrawShapeGraph()
		{
			float x = _offsetX;
			float y = _offsetY;

			float width  = _shape.Width;
			float height = _shape.Height;

            float xAdjNum = 0, yAdjNum = 0;
			float ss = Math.Min(width, height);				// 宽度高度较小值

			RectangleF bounds = new RectangleF(x, y, width, height);
			GraphicsPath boundsPath = new GraphicsPath();
			boundsPath.AddRectangle(bounds);
            Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, boundsPath);
			Aspose.Cells.Internal.Rendering.GarmenixPen drawPen = UtilShape2007.GetPen(_shape.Line);

            if (_shape.Geometry != null && _shape.Geometry.AdjustValues != null && _shape.Geometry.AdjustValues.Count > 1)
            {
                // yAdjNum is half the shaft thickness and xAdjNum is the head length, each a ratio
                // of Proportion. With both ratios at 0.5 on a 200×100 shape, yAdjNum is 25 and
                // xAdjNum is 50. That gives x12 = 150, y15 = 25 and a shaft 50 thick.
                yAdjNum = (float)height / 2 * (System.Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion);
                xAdjNum = (float)ss * System.Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion; 
            }
            else
            {
                yAdjNum = (float)height / 2 * (50000f / Proportion);
                xAdjNum = (float)ss * (50000f / Proportion);
            }

			float x12 = width - xAdjNum;
			float y15 = height / 2 - yAdjNum;
			float d12 = height - 2 * y15;
            // A zero or negative shaft height is raised to 1, so the bars and shaft keep some
            // height.
            if (d12 <= 0)
                d12 = 1;
			float d3 = 0.03333f * ss;
            float y35 = 0.06065f * ss;

			float rect1X = x;				// 边条1的起始x坐标
			float arrowX = x + 0.15777f * ss; 			// 箭头最左端x坐标
			float entityX = x + 0.06444f * ss;			// 边条2的起始x坐标

			float top = y + y15;
            float down = y + height - y15;
			float right = x + width;

            float entityY = y + y15;			// 边条2的起始y坐标
		
			RectangleF rectRect1 = new RectangleF(rect1X, entityY, d3, d12);
			RectangleF rectEntity = new RectangleF(entityX, entityY, y35, d12);

			PointF p1 = new PointF(arrowX, top);
			PointF p2 = new PointF(x + x12, top);
			PointF p3 = new PointF(x + x12, y);
			PointF p4 = new PointF(right, y + height / 2);
			PointF p5 = new PointF(x + x12, y + height);
			PointF p6 = new PointF(x + x12, down);
			PointF p7 = new PointF(arrowX, down);
			PointF[] ps = new PointF[]{p1, p2, p3, p4, p5, p6, p7};

			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(ps);

			// The bars are filled before the arrow, and they are outlined as separate rectangles,
			// so each bar gets its own border.
			if (!_shape.Fill.IsNoFill)
			{
                _graphics.FillRectangle(fillBrush, rectRect1);
                _graphics.FillRectangle(fillBrush, rectEntity);
                _graphics.FillPath(fillBrush, path);
            }

			if (!_shape.Line.IsNoLine)
			{
                _graphics.DrawRectangles(drawPen, new RectangleF[] { rectRect1, rectEntity });
                _graphics.DrawPath(drawPen, path);
            }

			base.DrawText();
		}
		#endregion
	}
}
