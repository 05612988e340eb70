/*
 * Builds a star outline inside a bounding rectangle and records an inner rectangle for later use.
 * CreateStarPath creates the path and fills cachedBounds from three of its inner points.
 * ApplyCachedBounds hands that rectangle to lyf, so it must run after CreateStarPath or it passes
 * RectangleF.Empty. ComputeStarPoints returns only the outer points.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StarShape7 : ShapeBase {
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private RectangleF cachedBounds = RectangleF.Empty;

	internal StarShape7(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, options)
	{
	}

	internal override GraphicsPath CreateStarPath(RectangleF bounds)
	{
		float left = bounds.X;
		float top = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		// The adjustment is the first entry of the frame's buyr list when there is one, and 42533
		// otherwise. Both branches of the next line pick the height, so inset is height times
		// adjustment divided by bucj.
		float adjustment = ((base.buci.GetFrame() != null && base.buci.GetFrame().buyr.Count > 0) ? Convert.ToSingle(base.buci.GetFrame().buyr[0]) : 42533f);
		float inset = ((width > height) ? Math.Min(width, height) : Math.Max(width, height)) * adjustment / bucj;
		width = (float)((double)width / Math.Cos(AngleConverter2.ToRadians(18.0)));
		// innerHeight works out to twice inset: height 100 with inset 40 gives halfGap 10 and
		// innerHeight 80. innerWidth keeps the stretched width-to-height ratio.
		float halfGap = bounds.Height / 2f - inset;
		float innerHeight = height - 2f * halfGap;
		float innerWidth = innerHeight * width / height;
		// Stretching width by 1/cos 18° and moving left back by half the growth keeps the centre
		// fixed. A width of 100 becomes about 105.15, and left moves by about 2.57.
		left = (float)((double)left - (double)width * (1.0 - Math.Cos(AngleConverter2.ToRadians(18.0))) / 2.0);
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] segment = new PointF[3];
		PointF[] corners = new PointF[3];
		// Each pass adds two lines: from the outer point at 18 + 36i degrees to the inner point at
		// 36 + 36i, then on to the next outer point. Ten passes go once around. Y uses minus sine
		// on a downward axis, and coordinates are truncated to whole numbers.
		for (int i = 0; i < 10; i++)
		{
			segment[0] = new PointF((float)(int)((double)left + (double)width / 2.0 + Math.Cos(AngleConverter2.ToRadians(18 + i * 36)) * (double)width / 2.0), (float)(int)((double)top + (double)height / 2.0 + (0.0 - Math.Sin(AngleConverter2.ToRadians(18 + i * 36))) * (double)height / 2.0));
			segment[2] = new PointF((float)(int)((double)left + (double)width / 2.0 + Math.Cos(AngleConverter2.ToRadians(18 + (i + 1) * 36)) * (double)width / 2.0), (float)(int)((double)top + (double)height / 2.0 + (0.0 - Math.Sin(AngleConverter2.ToRadians(18 + (i + 1) * 36))) * (double)height / 2.0));
			segment[1] = new PointF((float)(int)((double)left + (double)width / 2.0 + Math.Cos(AngleConverter2.ToRadians(36 + i * 36)) * (double)innerWidth / 2.0), (float)(int)((double)top + (double)height / 2.0 + (0.0 - Math.Sin(AngleConverter2.ToRadians(36 + i * 36))) * (double)innerHeight / 2.0));
			graphicsPath.AddLine(segment[0], segment[1]);
			graphicsPath.AddLine(segment[1], segment[2]);
			// The inner points of passes 0, 3 and 5 (36, 144 and 216 degrees) give the right edge,
			// the top-left corner and the bottom edge of cachedBounds.
			if (i == 0)
			{
				corners[0] = new PointF(segment[1].X, segment[1].Y);
			}
			else if (i == 3)
			{
				corners[1] = new PointF(segment[1].X, segment[1].Y);
			}
			else if (i == 5)
			{
				corners[2] = new PointF(segment[1].X, segment[1].Y);
			}
		}
		cachedBounds.X = corners[1].X;
		cachedBounds.Y = corners[1].Y;
		cachedBounds.Width = corners[0].X - corners[1].X;
		cachedBounds.Height = corners[2].Y - corners[1].Y;
		return graphicsPath;
	}

	internal override void ApplyCachedBounds()
	{
		lyf(cachedBounds);
	}

	/// <summary>
	/// Applies the same widening and returns ten outer points, starting at -18 degrees and using
	/// plus sine. These match the path's outer points in reverse order, without truncation.
	/// </summary>
	internal static PointF[] ComputeStarPoints(RectangleF bounds)
	{
		float width = bounds.Width;
		float height = bounds.Height;
		float left = bounds.X;
		float top = bounds.Y;
		width = (float)((double)width / Math.Cos(AngleConverter2.ToRadians(18.0)));
		left = (float)((double)left - (double)width * (1.0 - Math.Cos(AngleConverter2.ToRadians(18.0))) / 2.0);
		PointF[] points = new PointF[10];
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = new PointF((float)((double)left + (double)width / 2.0 + Math.Cos(AngleConverter2.ToRadians(-18 + i * 36)) * (double)width / 2.0), (float)((double)top + (double)height / 2.0 + Math.Sin(AngleConverter2.ToRadians(-18 + i * 36)) * (double)height / 2.0));
		}
		return points;
	}
}
