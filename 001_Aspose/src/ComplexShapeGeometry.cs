/*
 * Builds the outline of a four-way arrow inside the given bounds as one 24-point polygon, with a
 * head at the middle of each edge joined by a cross-shaped shaft. Three values shape it, read from
 * the frame's adjustments or from fixed defaults: the head inset and the shaft inset, both scaled
 * by width, and the head length, scaled by height and used for all four arms.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ComplexShapeGeometry : ShapeBase
{
	internal ComplexShapeGeometry(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 renderer) : base(context, offsetX, offsetY, (ShapeObject)renderer)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float halfHead = 0f;
		float shaftWidth = 0f;
		float headInset = 0f;
		float shaftInset = 0f;
		float headLength = 0f;
		// Each adjustment's row is a value divided by ShapeScale. With one or two entries the
		// column id routes it: 327 to headInset, 328 to shaftInset, 329 to headLength, with 6444,
		// 8661 and 4356 filling whichever are not given.
		switch (RenderContext2.GetFrame().Adjustments.Count)
		{
		// With three entries the ids are not checked and the values are taken in order.
		case 3:
			headInset = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale);
			shaftInset = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale;
			headLength = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale;
			break;
		case 2:
			// A pair of ids matching none of the three tests leaves all three values at zero.
			if (((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 328)
			{
				headInset = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale);
				shaftInset = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale;
				headLength = height * (4356f / ShapeScale);
			}
			else if (((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 329)
			{
				headInset = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale);
				shaftInset = width * (8661f / ShapeScale);
				headLength = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 328 && ((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 329)
			{
				headInset = width * (6444f / ShapeScale);
				shaftInset = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
				headLength = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale;
			}
			break;
		case 1:
			if (((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327)
			{
				headInset = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale);
				shaftInset = width * (8661f / ShapeScale);
				headLength = height * (4356f / ShapeScale);
			}
			else if (((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 328)
			{
				headInset = width * (6444f / ShapeScale);
				shaftInset = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
				headLength = height * (4356f / ShapeScale);
			}
			else
			{
				headInset = width * (6444f / ShapeScale);
				shaftInset = width * (8661f / ShapeScale);
				headLength = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale;
			}
			break;
		default:
			// With no entries, or more than three, the insets default to 6524 and 8816 instead.
			headInset = width * (6524f / ShapeScale);
			shaftInset = width * (8816f / ShapeScale);
			headLength = height * (4356f / ShapeScale);
			break;
		}
		// headStart works out equal to headInset and shaftStart to shaftInset, while headOverhang
		// equals shaftInset minus headInset, so the head flares past the shaft only when the shaft
		// inset is the larger.
		shaftWidth = width - shaftInset * 2f;
		halfHead = (width - headInset * 2f) / 2f;
		float headStart = width / 2f - halfHead;
		float halfShaft = shaftWidth / 2f;
		float headOverhang = halfHead - shaftWidth / 2f;
		float shaftStart = width / 2f - halfShaft;
		// Points go clockwise on screen from the top head through the right, bottom and left arms.
		// Example: a 100 by 100 box at the origin with headInset 20, shaftInset 35 and headLength
		// 25 gives a top head spanning x 20 to 80 at y 25 with its tip at (50, 0), a shaft from x
		// 35 to 65, and a right head spanning y 20 to 80 at x 75 with its tip at (100, 50).
		PointF[] points = new PointF[24]
		{
			new PointF(x + headStart, y + headLength),
			new PointF(x + width / 2f, y),
			new PointF(x + width - headStart, y + headLength),
			new PointF(x + width - shaftStart, y + headLength),
			new PointF(x + width - shaftStart, y + height / 2f - halfShaft),
			new PointF(x + width - headLength, y + height / 2f - halfShaft),
			new PointF(x + width - headLength, y + height / 2f - halfShaft - headOverhang),
			new PointF(x + width, y + height / 2f),
			new PointF(x + width - headLength, y + height / 2f + halfShaft + headOverhang),
			new PointF(x + width - headLength, y + height / 2f + halfShaft),
			new PointF(x + width - shaftStart, y + height / 2f + halfShaft),
			new PointF(x + width - shaftStart, y + height - headLength),
			new PointF(x + width - headStart, y + height - headLength),
			new PointF(x + width / 2f, y + height),
			new PointF(x + headStart, y + height - headLength),
			new PointF(x + headStart + headOverhang, y + height - headLength),
			new PointF(x + headStart + headOverhang, y + height / 2f + halfShaft),
			new PointF(x + headLength, y + height / 2f + halfShaft),
			new PointF(x + headLength, y + height / 2f + halfShaft + headOverhang),
			new PointF(x, y + height / 2f),
			new PointF(x + headLength, y + height / 2f - halfShaft - headOverhang),
			new PointF(x + headLength, y + height / 2f - halfShaft),
			new PointF(x + headStart + headOverhang, y + height / 2f - halfShaft),
			new PointF(x + headStart + headOverhang, y + headLength)
		};
		GraphicsPath graphicsPath = new GraphicsPath();
		// AddPolygon closes the figure, so the last point joins the first.
		graphicsPath.AddPolygon(points);
		return graphicsPath;
	}
}
