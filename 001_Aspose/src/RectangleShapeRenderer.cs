/*
 * Renders a rectangle shape with vertical lines at one eighth and seven eighths of its width, and
 * confines its text to the strip between those lines.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Charts;

internal sealed class RectangleShapeRenderer : ShapeBase
{
	internal RectangleShapeRenderer(RenderContext context, float x, float y, ShapeRenderer2 shape)
		: base(context, x, y, shape)
	{
	}

	internal override void lee()
	{
		float left = bucl;
		float top = bucm;
		float width = RenderContext2.GetRectangle().Width;
		float height = RenderContext2.GetRectangle().Height;
		RectangleF rect = new RectangleF(left, top, width, height);
		// Graphics state is saved before antialiasing is turned on and restored at the end, so the
		// setting does not carry past this shape.
		GraphicsState graphicsState = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		GraphicsPath path = new GraphicsPath();
		path.AddRectangle(rect);
		Brush brush = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path);
		LinePen pen = BrushFactory2.CreateLinePen(RenderContext2.GetRightHandle());
		// Fill and outline are each skipped when their handle's flag is set.
		if (!RenderContext2.GetLeftHandle().aqmb())
		{
			GraphicsCanvas.FillRectangle(brush, rect);
		}
		if (!RenderContext2.GetRightHandle().bera())
		{
			GraphicsCanvas.DrawRectangle(pen, left, top, width, height);
			// For a width of 80, the inner lines fall at left + 10 and left + 70.
			GraphicsCanvas.DrawLine(pen, left + width / 8f, top, left + width / 8f, top + height);
			GraphicsCanvas.DrawLine(pen, left + 7f * width / 8f, top, left + 7f * width / 8f, top + height);
		}
		base.lef();
		GraphicsCanvas.RestoreState(graphicsState);
		path.Dispose();
	}

	internal override void lyf(RectangleF bounds)
	{
		bounds = GetInnerTextRect(bounds);
		base.lyf(bounds);
	}

	private RectangleF GetInnerTextRect(RectangleF bounds)
	{
		// For example, bounds at x 0 with width 80 give x 10 with width 60.
		float x = bounds.X + bounds.Width / 8f;
		float y = bounds.Y;
		return new RectangleF(x, y, 3f * bounds.Width / 4f, bounds.Height);
	}
}
