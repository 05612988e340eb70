/*
 * Builds a closed right triangle filling the given bounds, shifted by bucl and bucm, with buci.xau
 * choosing the corner that holds the right angle.
 */
using Aspose.Cells;


internal sealed class RightTriangleShape : ShapeBase
{
	internal RightTriangleShape(RenderContext context, float x, float y, ShapeRenderer2 shape)
		: base(context, x, y, shape)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath lee(System.Drawing.RectangleF bounds)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		System.Drawing.PointF[] pts = new System.Drawing.PointF[3];
		// With y growing downward, 1 puts the right angle bottom-left, 2 top-left, 3 top-right and
		// 4 bottom-right. Any other value leaves all three points at (0, 0).
		switch (buci.xau)
		{
		case 1:
			pts[0] = new System.Drawing.PointF(bucl, bucm);
			pts[1] = new System.Drawing.PointF(bounds.Width + bucl, bounds.Height + bucm);
			pts[2] = new System.Drawing.PointF(bucl, bounds.Height + bucm);
			break;
		case 2:
			pts[0] = new System.Drawing.PointF(bucl, bucm);
			pts[1] = new System.Drawing.PointF(bounds.Width + bucl, bucm);
			pts[2] = new System.Drawing.PointF(bucl, bounds.Height + bucm);
			break;
		case 3:
			pts[0] = new System.Drawing.PointF(bucl, bucm);
			pts[1] = new System.Drawing.PointF(bounds.Width + bucl, bucm);
			pts[2] = new System.Drawing.PointF(bounds.Width + bucl, bounds.Height + bucm);
			break;
		case 4:
			pts[0] = new System.Drawing.PointF(bounds.Width + bucl, bucm);
			pts[1] = new System.Drawing.PointF(bounds.Width + bucl, bounds.Height + bucm);
			pts[2] = new System.Drawing.PointF(bucl, bounds.Height + bucm);
			break;
		}
		// The three lines and CloseFigure make a single closed outline.
		graphicsPath.AddLine(pts[0], pts[1]);
		graphicsPath.AddLine(pts[1], pts[2]);
		graphicsPath.AddLine(pts[2], pts[0]);
		graphicsPath.CloseFigure();
		return graphicsPath;
	}
}
