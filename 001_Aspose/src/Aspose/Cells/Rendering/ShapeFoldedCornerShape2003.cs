/*
 * Draws a rectangle with one folded corner. The fold size comes from the first adjust value or a
 * default, and the line draw type picks which corner is cut. Two polygons are built, a five-point
 * body and a three-point fold triangle; each is filled and then stroked, the text is drawn, and
 * the saved graphics state is restored.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
    internal class ShapeFoldedCornerShape2003 : BaseShape
    {
		internal ShapeFoldedCornerShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{

		}
        internal override void DrawShapeGraph()
        {
			float x = _offsetX;
			float y = _offsetY;
			float width = _shape.OriginalRect.Width;
			float height = _shape.OriginalRect.Height;
			float num = 0f;
			// A larger adjust value gives a smaller fold: a value equal to Proportion gives 0, so
			// there is no fold at all.
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				num = 1f - Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / Proportion;
			}
			else
			{
				num = 0.17f;
			}
			GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
			// The fold size is scaled by width only and used along both axes. For example, width
			// 100 at the 0.17 default cuts 17 units in x and 17 in y, whatever the height.
			float num2 = num * width;
			GraphicsState gs = _graphics.Save();
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, canoverrideSetValue: true);
			PointF pointF;
			PointF pointF2;
			PointF pointF3;
			PointF pointF4;
			PointF pointF5;
			PointF pointF6;
			// array is the body with one corner cut off. array2 is the fold: the two cut points
			// plus a tip 0.8 of the fold size in from the cut corner. Any LineDrawType other than
			// 1 to 4 leaves every point at (0,0).
			PointF[] array = new PointF[5];
			PointF[] array2 = new PointF[3];
			switch (_shape.LineDrawType)
			{
			// Case 1 folds the bottom-right corner, 2 the top-right, 3 the top-left and 4 the
			// bottom-left.
			case 1:
				pointF = new PointF(x, y);
				pointF2 = new PointF(x + width, y);
				pointF3 = new PointF(x + width, y + height - num2);
				pointF4 = new PointF(x + width - num2, y + height);
				pointF5 = new PointF(x, y + height);
				pointF6 = new PointF(x + width - 0.8f * num2, y + height - 0.8f * num2);
				array[0] = pointF;
				array[1] = pointF2;
				array[2] = pointF3;
				array[3] = pointF4;
				array[4] = pointF5;
				array2[0] = pointF3;
				array2[1] = pointF4;
				array2[2] = pointF6;
				break;
			case 2:
				pointF = new PointF(x, y);
				pointF2 = new PointF(x + width - num2, y);
				pointF3 = new PointF(x + width, y + num2);
				pointF4 = new PointF(x + width, y + height);
				pointF5 = new PointF(x, y + height);
				pointF6 = new PointF(x + width - 0.8f * num2, y + 0.8f * num2);
				array[0] = pointF;
				array[1] = pointF2;
				array[2] = pointF3;
				array[3] = pointF4;
				array[4] = pointF5;
				array2[0] = pointF2;
				array2[1] = pointF3;
				array2[2] = pointF6;
				break;
			case 3:
				pointF = new PointF(x + num2, y);
				pointF2 = new PointF(x + width, y);
				pointF3 = new PointF(x + width, y + height);
				pointF4 = new PointF(x, y + height);
				pointF5 = new PointF(x, y + num2);
				pointF6 = new PointF(x + 0.8f * num2, y + 0.8f * num2);
				array[0] = pointF;
				array[1] = pointF2;
				array[2] = pointF3;
				array[3] = pointF4;
				array[4] = pointF5;
				array2[0] = pointF;
				array2[1] = pointF5;
				array2[2] = pointF6;
				break;
			case 4:
				pointF = new PointF(x, y);
				pointF2 = new PointF(x + width, y);
				pointF3 = new PointF(x + width, y + height);
				pointF4 = new PointF(x + num2, y + height);
				pointF5 = new PointF(x, y + height - num2);
				pointF6 = new PointF(x + 0.8f * num2, y + height - 0.8f * num2);
				array[0] = pointF;
				array[1] = pointF2;
				array[2] = pointF3;
				array[3] = pointF4;
				array[4] = pointF5;
				array2[0] = pointF4;
				array2[1] = pointF5;
				array2[2] = pointF6;
				break;
			}
			if (!_shape.Fill.IsNoFill)
			{
				GraphicsPath graphicsPath = new GraphicsPath();
				graphicsPath.AddPolygon(array);
				Brush fillBrush = UtilShape2003.GetFillBrush(_shape.Fill, graphicsPath);
				_graphics.FillPolygon(fillBrush, array);
				GraphicsPath graphicsPath2 = new GraphicsPath();
				graphicsPath2.AddPolygon(array2);
				// The fold gets its own brush, built from its own path with the extra arguments
				// 0.8f and 0f, so it can look different from the body fill.
				Brush fillBrush2 = UtilShape2003.GetFillBrush(_shape.Fill, graphicsPath2, 0.8f, 0f);
				_graphics.FillPolygon(fillBrush2, array2);
				fillBrush.Dispose();
				fillBrush2.Dispose();
				graphicsPath.Dispose();
				graphicsPath2.Dispose();
			}
			// Outlines come after both fills so the strokes lie on top of them.
			if (!_shape.Line.IsNoLine)
			{
				_graphics.DrawPolygon(pen, array);
				_graphics.DrawPolygon(pen, array2);
			}
			DrawText();
			_graphics.Restore(gs);
		}

	}
}
