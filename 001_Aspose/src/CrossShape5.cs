/*
 * Draws a shape whose path is its plain bounding rectangle, and on top of the base layers adds two
 * diagonals across the context rectangle, starting from ShapeLeft and buch.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CrossShape5 : ShapeBase
{
	internal CrossShape5(RenderContext context, float left, float top, ShapeOptions2 options)
		: base(context, left, top, options)
	{
	}

	internal override void DrawLayers()
	{
		base.DrawLayers();
		// The lines are drawn after base.DrawLayers, so they sit above the base layers and use the
		// pen of the right handle.
		LinePen pen = ShapeGeometry.CreatePen(RenderContext2.GetRightHandle());
		GraphicsCanvas.DrawLine(pen, new PointF(ShapeLeft, buch), new PointF(ShapeLeft + RenderContext2.GetRectangle().Width, buch + RenderContext2.GetRectangle().Height));
		GraphicsCanvas.DrawLine(pen, new PointF(ShapeLeft, buch + RenderContext2.GetRectangle().Height), new PointF(ShapeLeft + RenderContext2.GetRectangle().Width, buch));
	}

	internal override GraphicsPath CreatePath(RectangleF bounds)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddRectangle(bounds);
		return graphicsPath;
	}
}
