/*
 * Draws a flowchart internal storage symbol directly rather than through a generated path. The
 * symbol is a filled rectangle with one vertical divider and one horizontal divider, each an
 * eighth of the way in. DrawShapeGraph fills and strokes the rectangle and draws the text before
 * restoring the graphics state. DrawText moves the text right of the vertical divider through
 * GetInnerRect.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Represent FlowchartInternalStorage shape
	/// </summary>
	internal class FlowchartInternalStorageShape2007 : BaseShape
	{
		internal FlowchartInternalStorageShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			// Get the graph path of shape, and set the fill pen and border pen.
			float offsetX = _offsetX;
			float offsetY = _offsetY;
			float width = (float)_shape.OriginalRect.Width;
			float height = (float)_shape.OriginalRect.Height;

			RectangleF rect = new RectangleF(offsetX, offsetY, width, height);

			// The rectangle path only feeds the fill brush and is disposed at the end.
			GraphicsPath path1 = new GraphicsPath();
			path1.AddRectangle(rect);
			Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path1);

			GraphicsState gsState = _graphics.Save();
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

			GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
			// The fill and the lines are each skipped independently when the shape has no fill or
			// no line.
			if (!_shape.Fill.IsNoFill)
			{
				_graphics.FillRectangle(fillBrush, rect);
			}
			if (!_shape.Line.IsNoLine)
			{
				_graphics.DrawRectangle(pen, offsetX, offsetY, width, height);
				_graphics.DrawLine(pen, offsetX + width / 8, offsetY, offsetX + width / 8, offsetY + height);
				_graphics.DrawLine(pen, offsetX, offsetY + height / 8, offsetX + width, offsetY + height / 8);
			}

			// The text is drawn before the state is restored, so it keeps the anti-aliasing set
			// above.
			base.DrawText();
			_graphics.Restore(gsState);
			path1.Dispose();
		}

		internal override void DrawText(RectangleF rectText)
		{
			rectText = GetInnerRect(rectText);
			base.DrawText(rectText);
		}

		private RectangleF GetInnerRect(RectangleF rectangle)
		{
			// For example, a width of 80 gives text starting 10 in, with a width of 70.
			float left = rectangle.X + rectangle.Width / 8;
			float top = rectangle.Y;
			RectangleF rect = new RectangleF(left, top, 7 * rectangle.Width / 8, rectangle.Height);
			return rect;
		}
	}
}
