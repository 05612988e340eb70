/*
 * Draws a heart shape directly on the graphics surface. It asks a Geometry2D set to the Heart
 * preset for the element paths inside the shape's rectangle, then fills and strokes each path in
 * turn and draws the text. Antialiasing is applied inside a saved graphics state. The text area is
 * shrunk to the heart's middle, and two connection points are given on the vertical centre line.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeHeartShape2007 : BaseShape
	{
		internal ShapeHeartShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			Geometry2D geometry2D = new Geometry2D();
			geometry2D.Preset = ShapeTypeEx.Heart;
			float x = _offsetX;
			float y = _offsetY;
			float width = _shape.OriginalRect.Width;
			float height = _shape.OriginalRect.Height;
			RectangleF r = new RectangleF(x, y, width, height);
			GraphicsState state = _graphics.Save();
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
			GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
			GraphicsPath[] array = geometry2D.CreateShapeElements(r.X, r.Y, r.Width, r.Height);
			// When the preset yields no element paths, the method returns early and draws neither
			// the shape nor its text.
			int num = array.Length;
			if (num == 0)
			{
				return;
			}
			for (int i = 0; i < num; i++)
			{
				if (!_shape.Fill.IsNoFill)
				{
					// A brush is created for each path so the fill is fitted to that element's
					// bounds. It is disposed as soon as that path is filled.
					using (System.Drawing.Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, array[i]))
					{
						_graphics.FillPath(fillBrush, array[i]);
					}
				}
				if (!_shape.Line.IsNoLine)
				{
					_graphics.DrawPath(pen, array[i]);
				}
			}
			base.DrawText();
			_graphics.Restore(state);
		}

		internal override RectangleF TextRect(RectangleF rectText)
		{
			// The text area is inset by 20% of its width on each side and 25% of its height at top
			// and bottom. For 100x80 that gives a 60x40 box offset by (20, 20), which the base
			// class then adjusts further.
			float num = rectText.Width * 0.2f;
			float num2 = rectText.Height * 0.25f;
			rectText.X += num;
			rectText.Y += num2;
			rectText.Width -= 2f * num;
			rectText.Height -= 2f * num2;
			return base.TextRect(rectText);
		}

		internal static PointF[] GetConnectionPoints(RectangleF r)
		{
			float num = r.Y;
			float num2 = r.Y + r.Height;
			float num3 = r.X + r.Width / 2f;
			PointF[] array = new PointF[2];
			// The upper point sits on the centre line a quarter of the height down from the top;
			// the lower point is the bottom tip.
			array[0] = new PointF(num3, num + 0.25f * r.Height);
			array[1] = new PointF(num3, num2);
			return array;
		}
	}
}
