/// <summary>
/// Builds a banner outline whose single wavy edge is chosen by buci.xau. Values 1 and 4 curve the
/// bottom edge and 2 and 3 curve the top, each pair mirrored left to right. ApplyBounds hands the
/// base class only the band clear of that wave, and any other xau value adds no segments to the
/// path.
/// </summary>
internal sealed class BannerShape : ShapeBase
{
	internal BannerShape(RenderContext context, float x, float y, ShapeRenderer2 renderer)
		: base(context, x, y, renderer)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath RenderPath(System.Drawing.RectangleF bounds)
	{
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.PointF[] corners = new System.Drawing.PointF[4];
		switch (buci.xau)
		{
		// In case 1 the right edge stops at 80% of the height and the left at 93%. The Bezier runs
		// right to left with centre-line controls at 80% and 113%, so the bottom bulges below the
		// box. For a 100 by 50 box at the origin it goes from (100, 40) to (0, 46.5) with controls
		// at (50, 40) and (50, 56.5).
		case 1:
		{
			corners[0] = new System.Drawing.PointF(bounds.X, bounds.Y);
			corners[1] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y);
			corners[2] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + 0.8f * bounds.Height);
			corners[3] = new System.Drawing.PointF(bounds.X, bounds.Y + 0.93f * bounds.Height);
			System.Drawing.PointF outer = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height * 1.13f);
			System.Drawing.PointF inner = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + 0.8f * bounds.Height);
			path.AddLine(corners[0], corners[1]);
			path.AddLine(corners[1], corners[2]);
			path.AddBezier(corners[2], inner, outer, corners[3]);
			path.AddLine(corners[3], corners[0]);
			break;
		}
		// Case 2 curves the top from the left at 7% to the right at 20%, with the first control
		// point 13% above the box; case 3 swaps the end heights and the control order to mirror
		// it.
		case 2:
		{
			corners[0] = new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height * 0.07f);
			corners[1] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height * 0.2f);
			corners[2] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);
			corners[3] = new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height);
			System.Drawing.PointF outer = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y - bounds.Height * 0.13f);
			System.Drawing.PointF inner = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + 0.2f * bounds.Height);
			path.AddBezier(corners[0], outer, inner, corners[1]);
			path.AddLine(corners[1], corners[2]);
			path.AddLine(corners[2], corners[3]);
			path.AddLine(corners[3], corners[0]);
			break;
		}
		case 3:
		{
			corners[0] = new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height * 0.2f);
			corners[1] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height * 0.07f);
			corners[2] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height);
			corners[3] = new System.Drawing.PointF(bounds.X, bounds.Y + bounds.Height);
			System.Drawing.PointF outer = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y - bounds.Height * 0.13f);
			System.Drawing.PointF inner = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + 0.2f * bounds.Height);
			path.AddBezier(corners[0], inner, outer, corners[1]);
			path.AddLine(corners[1], corners[2]);
			path.AddLine(corners[2], corners[3]);
			path.AddLine(corners[3], corners[0]);
			break;
		}
		// Case 4 mirrors case 1, with the left end at 80% and the right at 93%.
		case 4:
		{
			corners[0] = new System.Drawing.PointF(bounds.X, bounds.Y);
			corners[1] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y);
			corners[2] = new System.Drawing.PointF(bounds.X + bounds.Width, bounds.Y + 0.93f * bounds.Height);
			corners[3] = new System.Drawing.PointF(bounds.X, bounds.Y + 0.8f * bounds.Height);
			System.Drawing.PointF outer = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + bounds.Height * 1.13f);
			System.Drawing.PointF inner = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y + 0.8f * bounds.Height);
			path.AddLine(corners[0], corners[1]);
			path.AddLine(corners[1], corners[2]);
			path.AddBezier(corners[2], outer, inner, corners[3]);
			path.AddLine(corners[3], corners[0]);
			break;
		}
		}
		path.CloseFigure();
		return path;
	}

	internal override void ApplyBounds(System.Drawing.RectangleF bounds)
	{
		bounds = AdjustBounds(bounds);
		base.ApplyBounds(bounds);
	}

	/// <summary>
	/// Keeps the full width and 80% of the height, and for xau 2 or 3 also moves down by 20%. A 100
	/// by 50 box at the origin becomes (0, 10, 100, 40) for those values, and (0, 0, 100, 40) for
	/// 1, 4 or any other value.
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
}
