/*
 * Builds a rectangle outline with one corner cut off, choosing the corner from buci.xau. Drawing
 * is confined to the lower part of the given bounds.
 */
namespace Aspose.Cells;

internal sealed class CutCornerShape3 : ShapeBase
{
	internal CutCornerShape3(RenderContext context, float x, float y, ShapeRenderer2 renderer)
		: base(context, x, y, (ShapeObject)renderer)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF bounds)
	{
		System.Drawing.PointF[] array = default(System.Drawing.PointF[]);
		float left = bounds.X;
		float top = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		array = new System.Drawing.PointF[5];
		// Each case cuts one corner by 20% of the width and height: 1 the top-left, 2 the
		// bottom-left, 3 the bottom-right, 4 the top-right. Any other value leaves all five points
		// at (0,0).
		switch (buci.xau)
		{
		case 1:
			// With bounds (0, 0, 100, 50), case 1 starts the outline at (20, 0) and ends it at (0,
			// 10), which slices off the top-left corner.
			array[0] = new System.Drawing.PointF(left + 0.2f * width, top);
			array[1] = new System.Drawing.PointF(left + width, top);
			array[2] = new System.Drawing.PointF(left + width, top + height);
			array[3] = new System.Drawing.PointF(left, top + height);
			array[4] = new System.Drawing.PointF(left, top + 0.2f * height);
			break;
		case 2:
			array[0] = new System.Drawing.PointF(left, top);
			array[1] = new System.Drawing.PointF(left + width, top);
			array[2] = new System.Drawing.PointF(left + width, top + height);
			array[3] = new System.Drawing.PointF(left + 0.2f * width, top + height);
			array[4] = new System.Drawing.PointF(left, top + 0.8f * height);
			break;
		case 3:
			array[0] = new System.Drawing.PointF(left, top);
			array[1] = new System.Drawing.PointF(left + width, top);
			array[2] = new System.Drawing.PointF(left + width, top + 0.8f * height);
			array[3] = new System.Drawing.PointF(left + 0.8f * width, top + height);
			array[4] = new System.Drawing.PointF(left, top + height);
			break;
		case 4:
			array[0] = new System.Drawing.PointF(left, top);
			array[1] = new System.Drawing.PointF(left + 0.8f * width, top);
			array[2] = new System.Drawing.PointF(left + width, top + 0.2f * height);
			array[3] = new System.Drawing.PointF(left + width, top + height);
			array[4] = new System.Drawing.PointF(left, top + height);
			break;
		}
		// AddPolygon closes the five points into one figure.
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath.AddPolygon(array);
		return graphicsPath;
	}

	internal override void DrawShape(System.Drawing.RectangleF bounds)
	{
		// Shape drawing receives only the lower 80% of the bounds passed in.
		bounds = GetLowerBounds(bounds);
		base.DrawShape(bounds);
	}

	/// <summary>
	/// Drops the top 20% and keeps the width and the bottom edge. For example, (0, 0, 100, 50)
	/// becomes (0, 10, 100, 40).
	/// </summary>
	private System.Drawing.RectangleF GetLowerBounds(System.Drawing.RectangleF bounds)
	{
		float left = bounds.X;
		float top = bounds.Y + bounds.Height * 0.2f;
		return new System.Drawing.RectangleF(left, top, bounds.Width, bounds.Height * 0.8f);
	}
}
