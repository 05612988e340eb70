/// <summary>
/// Draws a banner shape with one wavy edge. buci.xau picks one of four variants: 1 and 4 have a
/// wave along the bottom, 2 and 3 along the top, and each pair is mirrored left to right.
/// SetInsetBounds shrinks the text area to the 80% of the height away from the wave before passing
/// it to the base class. ComputeAnchorPoints returns four edge midpoints of the same outline.
/// </summary>
internal sealed class WaveShape2 : ShapeBase
{
	internal WaveShape2(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, options)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath GetWavePath(System.Drawing.RectangleF bounds)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.PointF[] corners = new System.Drawing.PointF[4];
		// Any xau value other than 1 to 4 adds no segments, so an empty path is returned.
		switch (buci.xau)
		{
		// Case 1, with bounds (0, 0, 100, 100): the top is flat, the right edge runs down to (100,
		// 80) and the left edge ends at (0, 93). A Bezier from right to left with controls (50,
		// 80) and (50, 113) forms the wavy bottom.
		case 1:
		{
			corners[0] = new System.Drawing.PointF(bounds.X, bounds.Y);
			corners[1] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y);
			corners[2] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + 0.8f * bounds.Height);
			corners[3] = new System.Drawing.PointF(bounds.X, bounds.Y + 0.93f * bounds.Height);
			System.Drawing.PointF outerControl = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height * 1.13f);
			System.Drawing.PointF innerControl = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + 0.8f * bounds.Height);
			graphicsPath.AddLine(corners[0], corners[1]);
			graphicsPath.AddLine(corners[1], corners[2]);
			graphicsPath.AddBezier(corners[2], innerControl, outerControl, corners[3]);
			graphicsPath.AddLine(corners[3], corners[0]);
			break;
		}
		// Case 2 puts the wave on top, running from (0, 7) to (100, 20) for 100 by 100 bounds,
		// with controls at heights -13 and 20. Straight right, bottom and left edges follow.
		case 2:
		{
			corners[0] = new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height * 0.07f);
			corners[1] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height * 0.2f);
			corners[2] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);
			corners[3] = new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height);
			System.Drawing.PointF outerControl = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y - bounds.Height * 0.13f);
			System.Drawing.PointF innerControl = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + 0.2f * bounds.Height);
			graphicsPath.AddBezier(corners[0], outerControl, innerControl, corners[1]);
			graphicsPath.AddLine(corners[1], corners[2]);
			graphicsPath.AddLine(corners[2], corners[3]);
			graphicsPath.AddLine(corners[3], corners[0]);
			break;
		}
		// Case 3 mirrors case 2: the left end sits at 20% and the right at 7%, and the two control
		// points are used in swapped order.
		case 3:
		{
			corners[0] = new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height * 0.2f);
			corners[1] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height * 0.07f);
			corners[2] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);
			corners[3] = new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height);
			System.Drawing.PointF outerControl = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y - bounds.Height * 0.13f);
			System.Drawing.PointF innerControl = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + 0.2f * bounds.Height);
			graphicsPath.AddBezier(corners[0], innerControl, outerControl, corners[1]);
			graphicsPath.AddLine(corners[1], corners[2]);
			graphicsPath.AddLine(corners[2], corners[3]);
			graphicsPath.AddLine(corners[3], corners[0]);
			break;
		}
		// Case 4 mirrors case 1: the right edge ends at 93% and the left at 80%, with the control
		// points swapped.
		case 4:
		{
			corners[0] = new System.Drawing.PointF(bounds.X, bounds.Y);
			corners[1] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y);
			corners[2] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + 0.93f * bounds.Height);
			corners[3] = new System.Drawing.PointF(bounds.X, bounds.Y + 0.8f * bounds.Height);
			System.Drawing.PointF outerControl = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height * 1.13f);
			System.Drawing.PointF innerControl = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + 0.8f * bounds.Height);
			graphicsPath.AddLine(corners[0], corners[1]);
			graphicsPath.AddLine(corners[1], corners[2]);
			graphicsPath.AddBezier(corners[2], outerControl, innerControl, corners[3]);
			graphicsPath.AddLine(corners[3], corners[0]);
			break;
		}
		}
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	internal override void SetInsetBounds(System.Drawing.RectangleF bounds)
	{
		bounds = AdjustBounds(bounds);
		base.SetInsetBounds(bounds);
	}

	/// <summary>
	/// Keeps the width and takes 80% of the height. Variants 2 and 3 also move the top down by 20%,
	/// so (0, 0, 100, 50) becomes (0, 10, 100, 40); any other variant keeps the top, giving (0, 0,
	/// 100, 40).
	/// </summary>
	private System.Drawing.RectangleF AdjustBounds(System.Drawing.RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		switch (buci.xau)
		{
		case 2:
			y = bounds.Y + bounds.Height * 0.2f;
			break;
		case 3:
			y = bounds.Y + bounds.Height * 0.2f;
			break;
		case 1:
		case 4:
			break;
		}
		return new System.Drawing.RectangleF(x, y, bounds.Width, bounds.Height * 0.8f);
	}

	/// <summary>
	/// Returns the top middle, the left middle, the bottom middle raised by 7% of the height, and
	/// the right middle. For example, bounds (0, 0, 100, 100) give (50, 0), (0, 50), (50, 93) and
	/// (100, 50).
	/// </summary>
	internal static System.Drawing.PointF[] ComputeAnchorPoints(System.Drawing.RectangleF bounds, Aspose.Cells.Drawing.Geometry geometry)
	{
		float left = bounds.X;
		float top = bounds.Y;
		float right = bounds.X + bounds.Width;
		float bottom = bounds.Y + bounds.Height;
		float centerX = left + bounds.Width / 2f;
		float centerY = top + bounds.Height / 2f;
		float height = bounds.Height;
		return new System.Drawing.PointF[4]
		{
			new System.Drawing.PointF(centerX, top),
			new System.Drawing.PointF(left, centerY),
			new System.Drawing.PointF(centerX, bottom - 0.07f * height),
			new System.Drawing.PointF(right, centerY)
		};
	}
}
