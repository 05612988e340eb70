/*
 * Builds a closed outline that alternates between arcs on an inner circle and shorter arcs on a
 * concentric outer circle, giving a cog-like ring centred in the bounds. CreatePath derives both
 * radii from the smaller side of the rectangle. It then walks the full circle in 2·ArcCount equal
 * steps, adding one inner arc and one outer arc on each pass.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ArcPolygonShape : ShapeBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal int ArcCount = 6;

	internal ArcPolygonShape(RenderContext c, float e, float g, ShapeOptions2 i)
		: base(c, e, g, i)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF c)
	{
		float step = (float)(Math.PI / ArcCount);
		float ringWidth;
		GraphicsPath graphicsPath;
		float stepDegrees = (float)(step * 180f / Math.PI);
		// Ring thickness is 10% of the smaller side, capped at 40; e.g. a 200×100 rectangle gives
		// ringWidth 10 and radius 40.
		ringWidth = (float)Math.Min(40.0, 0.1 * Math.Min(c.Width, c.Height));
		float radius = Math.Min(c.Width, c.Height) / 2f - ringWidth;
		float halfRing = ringWidth / 2f;
		// Chosen so the outer arc length, notchAngle·(radius+ringWidth), is half a ring width
		// shorter than an inner arc; with radius 40 and 30° steps it is about 18.3°, and
		// notchOffset of about 5.9° centres it in its step.
		float notchAngle = (radius * step - halfRing) / (radius + ringWidth);
		float notchDegrees = (float)(notchAngle * 180f / Math.PI);
		float notchOffset = (step - notchAngle) / 2f;
		// Starts half a step before −90°, which in GDI+ clockwise angles is the top of the circle.
		float angle = step / 2f - 1.5707964f;
		PointF center = new PointF(c.X + c.Width / 2f, c.Y + c.Height / 2f);
		RectangleF rect = new RectangleF(center.X - radius, center.Y - radius, 2f * radius, 2f * radius);
		RectangleF rect2 = new RectangleF(center.X - radius - ringWidth, center.Y - radius - ringWidth, 2f * (radius + ringWidth), 2f * (radius + ringWidth));
		graphicsPath = new GraphicsPath();
		for (int i = 0; i < ArcCount; i = checked(i + 1))
		{
			float startAngle = (float)(angle * 180f / Math.PI);
			// Consecutive AddArc calls in one figure are joined by straight lines, which form the
			// radial sides of each notch.
			graphicsPath.AddArc(rect, startAngle, stepDegrees);
			angle += step;
			startAngle = (float)((angle + notchOffset) * 180f / Math.PI);
			graphicsPath.AddArc(rect2, startAngle, notchDegrees);
			angle += step;
		}
		// Joins the last outer arc back to the first inner arc.
		graphicsPath.CloseFigure();
		return graphicsPath;
	}
}
