/// <summary>
/// Builds the outline of a vertical arrow inside given bounds. The shaft width and the height where
/// head and shaft meet come from the frame's adjustment values when present, each as a fraction of
/// ScaleLimit, and from fixed fractions otherwise. Degenerate sizes give a short fallback path;
/// otherwise buci.xau picks one of two seven-point outlines, with the head at the bottom (1 and 4)
/// or at the top (2 and 3), and the points are joined into a closed figure.
/// </summary>
internal sealed class VerticalArrowShape : ShapeBase
	{
		// Constructors
		internal VerticalArrowShape(RenderContext context, float left, float top, ShapeRenderer2 renderer)
			: base(context, left, top, renderer)
		{
		}

		// Methods
		internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF bounds)
		{
			float shaftWidth = 1f;
			float splitHeight = 1f;
			System.Drawing.PointF[] points = new System.Drawing.PointF[7];
			System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
			int count = buci.GetFrame().buyr.Count;
			// Two values: the second sets the shaft inset on each side and the first the split
			// height; a second value of a quarter of ScaleLimit on a box 100 wide gives a shaft
			// 100 - 2*25 = 50 wide, and a first value of half of ScaleLimit on a box 200 high puts
			// the split at 100.
			if (count == 2)
			{
				shaftWidth = bounds.Width - 2f * (System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[1]).GetRow()) / ScaleLimit) * bounds.Width;
				splitHeight = System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / ScaleLimit * bounds.Height;
			}
			else if (count == 1)
			{
				// When the only value's column is 327 it sets the split and the shaft takes its
				// default; with any other column it sets the shaft inset and the split takes its
				// default.
				if (((IndexPair2)buci.GetFrame().buyr[0]).GetColumn() == 327)
				{
					// The value's share is subtracted from the full height, so it measures the
					// part below the split.
					splitHeight = bounds.Height - System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / ScaleLimit * bounds.Height;
					shaftWidth = bounds.Width - 2f * (bounds.Width * (5366f / ScaleLimit));
				}
				else
				{
					shaftWidth = bounds.Width - 2f * (System.Convert.ToSingle(((IndexPair2)buci.GetFrame().buyr[0]).GetRow()) / ScaleLimit) * bounds.Width;
					splitHeight = bounds.Height * (16161f / ScaleLimit);
				}
			}
			else
			{
				splitHeight = bounds.Height * (16161f / ScaleLimit);
				shaftWidth = bounds.Width - 2f * (bounds.Width * (5366f / ScaleLimit));
			}
			// A non-positive shaft with the split at the full height leaves no room for a shaft:
			// the result is an open path of the top edge and a line from its centre down to the
			// bottom centre.
			if (shaftWidth <= 0f && splitHeight == bounds.Height)
			{
				points[0] = new System.Drawing.PointF(bounds.X, bounds.Y);
				points[1] = new System.Drawing.PointF(bounds.X + bounds.Width / 2f, bounds.Y);
				points[2] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Y);
				points[3] = new System.Drawing.PointF(bounds.Width / 2f + bounds.X, bounds.Height + bounds.Y);
				graphicsPath.AddLine(points[0], points[1]);
				graphicsPath.AddLine(points[1], points[2]);
				graphicsPath.AddLine(points[1], points[3]);
				return graphicsPath;
			}
			// A non-positive shaft with a non-positive split gives a triangle from the top centre
			// to both bottom corners.
			if (shaftWidth <= 0f && splitHeight <= 0f)
			{
				points[0] = new System.Drawing.PointF(bounds.Width / 2f + bounds.X, bounds.Y);
				points[1] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
				points[2] = new System.Drawing.PointF(bounds.X, bounds.Height + bounds.Y);
				graphicsPath.AddLine(points[0], points[1]);
				graphicsPath.AddLine(points[1], points[2]);
				graphicsPath.AddLine(points[2], points[0]);
				return graphicsPath;
			}
			// Cases 1 and 4 build the same outline, as do cases 2 and 3; for any other value all
			// seven points stay at the origin.
			switch (buci.xau)
			{
			case 1:
				// Trace for bounds (0,0,100,200), shaft 50, split 120: the points run (25,0),
				// (75,0), (75,120), (100,120), (50,200), (0,120), (25,120).
				points[0] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + bounds.X, bounds.Y);
				points[1] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + shaftWidth + bounds.X, bounds.Y);
				points[2] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + shaftWidth + bounds.X, splitHeight + bounds.Y);
				points[3] = new System.Drawing.PointF(bounds.Width + bounds.X, splitHeight + bounds.Y);
				points[4] = new System.Drawing.PointF(bounds.Width / 2f + bounds.X, bounds.Height + bounds.Y);
				points[5] = new System.Drawing.PointF(bounds.X, splitHeight + bounds.Y);
				points[6] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + bounds.X, splitHeight + bounds.Y);
				break;
			case 2:
				// Here the split is measured up from the bottom; with the same numbers the points
				// are (0,80), (50,0), (100,80), (75,80), (75,200), (25,200), (25,80).
				points[0] = new System.Drawing.PointF(bounds.X, bounds.Height - splitHeight + bounds.Y);
				points[1] = new System.Drawing.PointF(bounds.Width / 2f + bounds.X, bounds.Y);
				points[2] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height - splitHeight + bounds.Y);
				points[3] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + shaftWidth + bounds.X, bounds.Height - splitHeight + bounds.Y);
				points[4] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + shaftWidth + bounds.X, bounds.Height + bounds.Y);
				points[5] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + bounds.X, bounds.Height + bounds.Y);
				points[6] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + bounds.X, bounds.Height - splitHeight + bounds.Y);
				break;
			case 3:
				points[0] = new System.Drawing.PointF(bounds.X, bounds.Height - splitHeight + bounds.Y);
				points[1] = new System.Drawing.PointF(bounds.Width / 2f + bounds.X, bounds.Y);
				points[2] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height - splitHeight + bounds.Y);
				points[3] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + shaftWidth + bounds.X, bounds.Height - splitHeight + bounds.Y);
				points[4] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + shaftWidth + bounds.X, bounds.Height + bounds.Y);
				points[5] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + bounds.X, bounds.Height + bounds.Y);
				points[6] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + bounds.X, bounds.Height - splitHeight + bounds.Y);
				break;
			case 4:
				points[0] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + bounds.X, bounds.Y);
				points[1] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + shaftWidth + bounds.X, bounds.Y);
				points[2] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + shaftWidth + bounds.X, splitHeight + bounds.Y);
				points[3] = new System.Drawing.PointF(bounds.Width + bounds.X, splitHeight + bounds.Y);
				points[4] = new System.Drawing.PointF(bounds.Width / 2f + bounds.X, bounds.Height + bounds.Y);
				points[5] = new System.Drawing.PointF(bounds.X, splitHeight + bounds.Y);
				points[6] = new System.Drawing.PointF((bounds.Width - shaftWidth) / 2f + bounds.X, splitHeight + bounds.Y);
				break;
			}
			graphicsPath.AddLine(points[0], points[1]);
			graphicsPath.AddLine(points[1], points[2]);
			graphicsPath.AddLine(points[2], points[3]);
			graphicsPath.AddLine(points[3], points[4]);
			graphicsPath.AddLine(points[4], points[5]);
			graphicsPath.AddLine(points[5], points[6]);
			graphicsPath.AddLine(points[6], points[0]);
			graphicsPath.CloseFigure();
			return graphicsPath;
		}
	}
