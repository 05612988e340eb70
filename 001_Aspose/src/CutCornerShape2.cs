/*
 * Builds a four-point polygon inside a rectangle with one side sloped, choosing which side from
 * the shared static RenderContext2.xau value. The text area is then trimmed to the 80% of the
 * height that the slope leaves clear before base drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CutCornerShape2 : ShapeBase
{
	internal CutCornerShape2(RenderContext context, float width, float height, ShapeOptions2 options)
		: base(context, width, height, options)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF shapeRec)
	{
		float x = shapeRec.X;
		float y = shapeRec.Y;
		float width = shapeRec.Width;
		float height = shapeRec.Height;
		PointF[] array = new PointF[4];
		// For example, case 1 with rect (0,0,100,50) puts the left top point at (0,10), so the top
		// edge runs from (0,10) to (100,0).
		switch (RenderContext2.xau)
		{
		case 1:
			array[0] = new PointF(x, y + 0.2f * height);
			array[1] = new PointF(x + width, y);
			array[2] = new PointF(x + width, y + height);
			array[3] = new PointF(x, y + height);
			break;
		case 2:
			array[0] = new PointF(x, y);
			array[1] = new PointF(x + width, y);
			array[2] = new PointF(x + width, y + height);
			array[3] = new PointF(x, y + 0.8f * height);
			break;
		case 3:
			array[0] = new PointF(x, y);
			array[1] = new PointF(x + width, y);
			array[2] = new PointF(x + width, y + 0.8f * height);
			array[3] = new PointF(x, y + height);
			break;
		case 4:
			array[0] = new PointF(x, y);
			array[1] = new PointF(x + width, y + 0.2f * shapeRec.Height);
			array[2] = new PointF(x + width, y + height);
			array[3] = new PointF(x, y + height);
			break;
		}
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddPolygon(array);
		return graphicsPath;
	}

	internal override void DrawAdjusted(RectangleF textBundle)
	{
		textBundle = AdjustTextRect(textBundle);
		base.DrawAdjusted(textBundle);
	}

	private RectangleF AdjustTextRect(RectangleF rect)
	{
		float x = rect.X;
		float num = rect.Y;
		switch (RenderContext2.xau)
		{
		case 1:
		case 4:
			// Cases 1 and 4 slope the top edge, so text starts 20% down; other cases keep the top
			// and only lose the bottom 20% of the height.
			x = rect.X;
			num = rect.Y + 0.2f * rect.Height;
			break;
		}
		return new RectangleF(x, num, rect.Width, rect.Height * 0.8f);
	}
}
