/// <summary>
/// Builds the outline of an eleven-vertex zigzag polygon that narrows to a point in one corner of a
/// rectangle, for drawing by the renderer passed to ShapeBase. GetPath multiplies fixed fractional
/// vertex coordinates by the width and height of the bounds and offsets them by the base-class
/// fields bucl and bucm. The value of buci.xau picks which of four corners the point ends in.
/// </summary>
internal sealed class ArrowheadShape : ShapeBase
{
	internal ArrowheadShape(RenderContext context, float width, float height, ShapeRenderer2 renderer)
		: base(context, width, height, renderer)
	{
	}

	/// <summary>
	/// Returns a new GraphicsPath on each call, holding one closed figure. Only Width and Height
	/// are read from bounds.
	/// </summary>
	internal override System.Drawing.Drawing2D.GraphicsPath GetPath(System.Drawing.RectangleF bounds)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		// The origin comes from the base-class fields bucl and bucm, not from bounds.X and
		// bounds.Y.
		float left = bucl;
		float top = bucm;
		float width = bounds.Width;
		float height = bounds.Height;
		// Every vertex is (left + fx * width, top + fy * height) for fixed fractions fx and fy.
		// With left 10, top 20, width 100 and height 50, case 1 puts points[4] at (87, 48).
		System.Drawing.PointF[] points = new System.Drawing.PointF[11];
		// For a value outside 1 to 4 no case runs, so all eleven points stay at (0, 0) and the
		// figure collapses to a single point at the coordinate origin.
		switch (buci.xau)
		{
		// Case 1 starts near the top-left and ends in the point at the bottom-right corner (left +
		// width, top + height).
		case 1:
			points[0] = new System.Drawing.PointF(left, top + 0.18f * height);
			points[1] = new System.Drawing.PointF(left + 0.4f * width, top);
			points[2] = new System.Drawing.PointF(left + 0.6f * width, top + 0.28f * height);
			points[3] = new System.Drawing.PointF(left + 0.51f * width, top + 0.32f * height);
			points[4] = new System.Drawing.PointF(left + 0.77f * width, top + 0.56f * height);
			points[5] = new System.Drawing.PointF(left + 0.7f * width, top + 0.6f * height);
			points[6] = new System.Drawing.PointF(left + width, top + height);
			points[7] = new System.Drawing.PointF(left + 0.47f * width, top + 0.7f * height);
			points[8] = new System.Drawing.PointF(left + 0.59f * width, top + 0.65f * height);
			points[9] = new System.Drawing.PointF(left + 0.24f * width, top + 0.46f * height);
			points[10] = new System.Drawing.PointF(left + 0.35f * width, top + 0.4f * height);
			break;
		// Case 2 holds the vertices of case 1 flipped top to bottom, in reverse order, so the
		// point sits at the top-right corner.
		case 2:
			points[0] = new System.Drawing.PointF(left + width, top);
			points[1] = new System.Drawing.PointF(left + 0.7f * width, top + 0.4f * height);
			points[2] = new System.Drawing.PointF(left + 0.77f * width, top + 0.44f * height);
			points[3] = new System.Drawing.PointF(left + 0.51f * width, top + 0.68f * height);
			points[4] = new System.Drawing.PointF(left + 0.6f * width, top + 0.72f * height);
			points[5] = new System.Drawing.PointF(left + 0.4f * width, top + height);
			points[6] = new System.Drawing.PointF(left, top + 0.82f * height);
			points[7] = new System.Drawing.PointF(left + 0.35f * width, top + 0.6f * height);
			points[8] = new System.Drawing.PointF(left + 0.24f * width, top + 0.54f * height);
			points[9] = new System.Drawing.PointF(left + 0.59f * width, top + 0.35f * height);
			points[10] = new System.Drawing.PointF(left + 0.47f * width, top + 0.3f * height);
			break;
		// Case 3 mirrors case 2 left to right, which puts the point at the top-left corner.
		case 3:
			points[0] = new System.Drawing.PointF(left, top);
			points[1] = new System.Drawing.PointF(left + 0.3f * width, top + 0.4f * height);
			points[2] = new System.Drawing.PointF(left + 0.23f * width, top + 0.44f * height);
			points[3] = new System.Drawing.PointF(left + 0.49f * width, top + 0.68f * height);
			points[4] = new System.Drawing.PointF(left + 0.4f * width, top + 0.72f * height);
			points[5] = new System.Drawing.PointF(left + 0.6f * width, top + height);
			points[6] = new System.Drawing.PointF(left + width, top + 0.82f * height);
			points[7] = new System.Drawing.PointF(left + 0.65f * width, top + 0.6f * height);
			points[8] = new System.Drawing.PointF(left + 0.76f * width, top + 0.54f * height);
			points[9] = new System.Drawing.PointF(left + 0.41f * width, top + 0.35f * height);
			points[10] = new System.Drawing.PointF(left + 0.53f * width, top + 0.3f * height);
			break;
		// Case 4 mirrors case 1 left to right, which puts the point at the bottom-left corner.
		case 4:
			points[0] = new System.Drawing.PointF(left + width, top + 0.18f * height);
			points[1] = new System.Drawing.PointF(left + 0.6f * width, top);
			points[2] = new System.Drawing.PointF(left + 0.4f * width, top + 0.28f * height);
			points[3] = new System.Drawing.PointF(left + 0.49f * width, top + 0.32f * height);
			points[4] = new System.Drawing.PointF(left + 0.23f * width, top + 0.56f * height);
			points[5] = new System.Drawing.PointF(left + 0.3f * width, top + 0.6f * height);
			points[6] = new System.Drawing.PointF(left, top + height);
			points[7] = new System.Drawing.PointF(left + 0.53f * width, top + 0.7f * height);
			points[8] = new System.Drawing.PointF(left + 0.41f * width, top + 0.65f * height);
			points[9] = new System.Drawing.PointF(left + 0.76f * width, top + 0.46f * height);
			points[10] = new System.Drawing.PointF(left + 0.65f * width, top + 0.4f * height);
			break;
		}
		// AddPolygon joins the last vertex back to the first, so the eleven points form one
		// outline.
		graphicsPath.AddPolygon(points);
		graphicsPath.CloseFigure();
		return graphicsPath;
	}
}
