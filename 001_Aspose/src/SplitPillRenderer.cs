/*
 * Draws a horizontal pill whose right end shows a full ellipse, inside the context rectangle at
 * the shape's position, and narrows the text area to its body. Render saves the canvas state first
 * and restores it last, so antialiasing stays local.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
internal sealed class SplitPillRenderer : ShapeBase
{
	internal SplitPillRenderer(RenderContext context, float left, float top, ShapeRenderer2 shape)
		: base(context, left, top, shape)
	{
	}

	internal override void Render()
	{
		float width;
		float x = base.bucl;
		float y = base.bucm;
		float height;
		GraphicsPath outlinePath;
		LinePen pen;
		GraphicsPath path;
		Brush brush;
		RectangleF bounds = RenderContext2.GetRectangle();
		width = bounds.Width;
		bounds = RenderContext2.GetRectangle();
		height = bounds.Height;
		GraphicsState gstate;
		RectangleF rect = new RectangleF(x, y, width, height);
		gstate = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		path = new GraphicsPath();
		path.AddRectangle(rect);
		brush = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), path);
		pen = BrushFactory2.CreateLinePen(RenderContext2.GetRightHandle());
		// Fill is skipped when aqmb() is true. The body runs along the left half of the right
		// ellipse, the bottom edge, the left half of the left end, then the top edge.
		if (!RenderContext2.GetLeftHandle().aqmb())
		{
			// For width 120 the end ellipse spans x+80 to x+120, and the straight edges run from
			// x+20 to x+100, the two end centres.
			GraphicsCanvas.FillEllipse(brush, x + 2f * width / 3f, y, width / 3f, height);
			outlinePath = new GraphicsPath();
			outlinePath.AddArc(x + 2f * width / 3f, y, width / 3f, height, 90f, 180f);
			outlinePath.AddLine(x + 5f * width / 6f, y + height, x + width / 6f, y + height);
			outlinePath.AddArc(x, y, width / 3f, height, 90f, 180f);
			outlinePath.AddLine(x + width / 6f, y, x + 5f * width / 6f, y);
			outlinePath.CloseFigure();
			GraphicsCanvas.FillPath(brush, outlinePath);
		}
		// Stroking is skipped when bera() is true.
		if (!RenderContext2.GetRightHandle().bera())
		{
			GraphicsCanvas.DrawEllipse(pen, x + 2f * width / 3f, y, width / 3f, height);
			GraphicsCanvas.DrawArc(pen, x + 2f * width / 3f, y, width / 3f, height, 90f, 180f);
			GraphicsCanvas.DrawLine(pen, x + 5f * width / 6f, y + height, x + width / 6f, y + height);
			GraphicsCanvas.DrawArc(pen, x, y, width / 3f, height, 90f, 180f);
			GraphicsCanvas.DrawLine(pen, x + width / 6f, y, x + 5f * width / 6f, y);
		}
		DrawOutline();
		GraphicsCanvas.RestoreState(gstate);
	}

	internal override void DrawText(RectangleF rect)
	{
		rect = GetTextRectangle(rect);
		base.DrawText(rect);
	}

	private RectangleF GetTextRectangle(RectangleF rect)
	{
		// Text starts at the left end's centre and is half the width, so for width 120 it spans
		// x+20 to x+80.
		float x = rect.X + rect.Width / 6f;
		float y = rect.Y;
		return new RectangleF(x, y, rect.Width / 2f, rect.Height);
	}
}
