/*
 * Draws a filled rectangle with a vertical and a horizontal line one eighth in from its left and
 * top edges, and keeps text to the right of the vertical line. The size comes from the render
 * context and the position from the offsets.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class FramedRectShape : ShapeBase
{
	internal FramedRectShape(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 renderer) : base(context, offsetX, offsetY, (ShapeObject)renderer)
	{
	}

	internal override void DrawShape()
	{
		float left = OffsetX;
		float top = OffsetY;
		float width;
		float height;
		
		{
			System.Drawing.RectangleF rectangleF = RenderContext2.GetRectangle();
			width = rectangleF.Width;
		}
		{
			System.Drawing.RectangleF rectangleF = RenderContext2.GetRectangle();
			height = rectangleF.Height;
		}
		System.Drawing.RectangleF rect = new System.Drawing.RectangleF(left, top, width, height);
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		path.AddRectangle(rect);
		System.Drawing.Brush pCEgradientFill = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path);
		
		// Anti-aliasing is switched on after the state is saved and undone by the restore after
		// the text; pen, brush and path are disposed only then.
		System.Drawing.Drawing2D.GraphicsState state = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
		var pen = BrushFactory2.CreateLinePen(RenderContext2.GetRightHandle());
		if (!(RenderContext2.GetLeftHandle().IsNoFill()))
		{
			GraphicsCanvas.FillRectangle(pCEgradientFill, rect);
		}
		if (!(RenderContext2.GetRightHandle().IsNoLine()))
		{
			GraphicsCanvas.DrawRectangle(pen, left, top, width, height);
			// An 80 by 40 frame at (0, 0) gets its lines at x 10 and y 5.
			GraphicsCanvas.DrawLine(pen, left + width / 8f, top, left + width / 8f, top + height);
			GraphicsCanvas.DrawLine(pen, left, top + height / 8f, left + width, top + height / 8f);
		}
		base.DrawText();
		GraphicsCanvas.RestoreState(state);
		pen?.Dispose();
		pCEgradientFill?.Dispose();
		path.Dispose();
	}

	internal override void ApplyBounds(System.Drawing.RectangleF bounds)
	{
		bounds = GetInnerBounds(bounds);
		base.ApplyBounds(bounds);
	}

	private System.Drawing.RectangleF GetInnerBounds(System.Drawing.RectangleF bounds)
	{
		// A width of 80 at x 0 becomes 70 wide at x 10; y and height stay the same.
		float x = bounds.X + bounds.Width / 8f;
		float y = bounds.Y;
		return new System.Drawing.RectangleF(x, y, 7f * bounds.Width / 8f, bounds.Height);
	}
}
