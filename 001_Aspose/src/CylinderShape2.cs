/*
 * Draws a cylinder as a filled top ellipse plus a body bounded by the lower halves of a top and a
 * bottom ellipse, each a third of the height tall. CreateOutline fills, then strokes, then draws
 * the base text inside a saved graphics state. SetBounds narrows the text area to the middle band.
 * BuildPolygonPoints is a standalone helper returning five control points.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class CylinderShape2 : ShapeBase
{
	internal CylinderShape2(RenderContext context, float x, float y, ShapeOptions2 shape)
		: base(context, x, y, shape)
	{
	}

	internal override void CreateOutline()
	{
		float x = bucl;
		float y = bucm;
		float width = buci.GetRectangle().Width;
		float height = buci.GetRectangle().Height;
		// The state is saved before anti-aliasing so that RestoreState at the end undoes the
		// smoothing change for later drawing.
		GraphicsState graphicsState = buce.Save();
		buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(new RectangleF(x, y, width, height));
		// The rectangle path only shapes the fill brush and is disposed after drawing.
		Brush brush = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), graphicsPath);
		LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
		// Filling happens only when aqmb() is false, and stroking only when bera() is false.
		if (!buci.GetLeftHandle().aqmb())
		{
			buce.FillEllipse(brush, x, y, width, height / 3f);
			GraphicsPath graphicsPath2 = new GraphicsPath();
			// The body path starts at the top ellipse's right point and follows its lower half. It
			// runs down the left side, along the bottom ellipse's lower half, and back up the
			// right side.
			graphicsPath2.AddArc(x, y, width, height / 3f, 0f, 180f);
			graphicsPath2.AddLine(x, y + height / 6f, x, y + 5f * height / 6f);
			graphicsPath2.AddArc(x, y + 2f * height / 3f, width, height / 3f, 180f, -180f);
			graphicsPath2.AddLine(x + width, y + 5f * height / 6f, x + width, y + height / 6f);
			graphicsPath2.CloseFigure();
			buce.FillPath(brush, graphicsPath2);
			graphicsPath2.Dispose();
		}
		if (!buci.GetRightHandle().bera())
		{
			buce.DrawEllipse(pen, x, y, width, height / 3f);
			buce.DrawArc(pen, x, y, width, height / 3f, 0f, 180f);
			buce.DrawLine(pen, x, y + height / 6f, x, y + 5f * height / 6f);
			buce.DrawArc(pen, x, y + 2f * height / 3f, width, height / 3f, 180f, -180f);
			buce.DrawLine(pen, x + width, y + 5f * height / 6f, x + width, y + height / 6f);
		}
		graphicsPath.Dispose();
		base.DrawContent();
		buce.RestoreState(graphicsState);
	}

	internal override void SetBounds(RectangleF bounds)
	{
		bounds = GetBodyBounds(bounds);
		base.SetBounds(bounds);
	}

	private RectangleF GetBodyBounds(RectangleF bounds)
	{
		// Keeps the band from a third of the height down to five sixths, so bounds of height 60 at
		// y 0 become y 20, height 30.
		return new RectangleF(bounds.X, bounds.Y + 2f * bounds.Height / 6f, bounds.Width, bounds.Height * 3f / 6f);
	}

	internal static PointF[] BuildPolygonPoints(RectangleF bounds, Geometry geometry)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float right = bounds.X + bounds.Width;
		float bottom = bounds.Y + bounds.Height;
		float centerX = x + bounds.Width / 2f;
		float centerY = y + bounds.Height / 2f;
		float width = bounds.Width;
		float height = bounds.Height;
		// The first point's offset defaults to a third of the height. With a first adjust value it
		// is that fraction of the smaller side, so 120 by 60 with 0.25 gives 15.
		float adjust = height / 3f;
		if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
		{
			adjust = (float)(System.Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
		}
		return new PointF[5]
		{
			new PointF(centerX, y + adjust),
			new PointF(centerX, y),
			new PointF(x, centerY),
			new PointF(centerX, bottom),
			new PointF(right, centerY)
		};
	}
}
