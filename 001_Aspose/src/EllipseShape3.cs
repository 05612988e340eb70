/*
 * Paints an ellipse inside its render rectangle, mirrored horizontally for some flip codes, and
 * supplies eight points lying on an ellipse's outline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class EllipseShape3 : ShapeBase
{
	internal EllipseShape3(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, (ShapeObject)options)
	{
	}

	internal override GraphicsPath CreateEllipsePath(RectangleF bounds)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddEllipse(bounds);
		return graphicsPath;
	}

	internal override void PaintShape()
	{
		RectangleF bounds = RenderContext2.GetRectangle();
		bounds = CellShapeRenderer.GetInscribedRect(bounds);
		RenderContext2.GetRightHandle().bera();
		int flip = RenderContext2.xau;
		// For xau of 2 or 4 the canvas is mirrored about the vertical center line before base.lyf
		// runs: the matrix maps x to 2c − x, so with X 10 and Width 20 (c = 20) x 10 lands at 30.
		if (flip == 2 || flip == 4)
		{
			float num = bounds.X + bounds.Width / 2f;
			Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, num * 2f, 0f);
			GraphicsCanvas.MultiplyTransform(matrix);
		}
		base.lyf(bounds);
	}

	internal static PointF[] GetHandlePoints(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float right = bounds.X + bounds.Width;
		float bottom = bounds.Y + bounds.Height;
		float x2 = x + bounds.Width / 2f;
		float y2 = y + bounds.Height / 2f;
		PointF[] array = new PointF[8];
		// num is 0.5 − √2/4 ≈ 0.1464, where a 45° point of the ellipse sits from the box edge, so
		// the odd-indexed points lie on the outline; with Width 100 they sit 14.64 in from each
		// side.
		float num = (float)(0.5 - Math.Sqrt(2.0) / 4.0);
		array[0] = new PointF(x2, y);
		array[1] = new PointF(x + bounds.Width * num, y + bounds.Height * num);
		array[2] = new PointF(x, y2);
		array[3] = new PointF(array[1].X, y + bounds.Height * (1f - num));
		array[4] = new PointF(x2, bottom);
		array[5] = new PointF(x + bounds.Width * (1f - num), array[3].Y);
		array[6] = new PointF(right, y2);
		array[7] = new PointF(array[5].X, array[1].Y);
		return array;
	}
}
