/*
 * Builds the outline of a block arrow as a GraphicsPath inside a bounding rectangle. CreateOutline
 * reads the current frame's adjustment list from RenderContext2 to get two sizes: a head position
 * measured along the width and a shaft thickness measured across the height. When there are no
 * adjustments or more than two, it uses fixed fractions of ShapeScale instead. It then builds one
 * of three shapes: an open three-line mark, a closed triangle, or a closed seven-point arrow. The
 * arrow's tip is on the right for Direction 1 and 2 and on the left for Direction 3 and 4.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Only sets the geometry: the constructor hands everything to ShapeBase, and CreateOutline holds
/// all the shape logic.
/// </summary>
internal sealed class ArrowGeometry : ShapeBase
{
	internal ArrowGeometry(RenderContext context, float x, float y, ShapeRenderer2 renderer)
		: base(context, x, y, renderer)
	{
	}

	internal override GraphicsPath CreateOutline(RectangleF bounds)
	{
		// Both sizes start at 1, but every branch of the following switch assigns both of them
		// before they are used.
		float shaftHeight = 1f;
		float headWidth = 1f;
		PointF[] points = new PointF[7];
		GraphicsPath path = new GraphicsPath();
		int count = RenderContext2.GetFrame().Adjustments.Count;
		// Each adjustment is cast to IndexPair2, and its row is read as a value in ShapeScale
		// units. When there is exactly one adjustment, its column decides which of the two sizes
		// that value controls.
		switch (count)
		{
		case 1:
			// A column of 327 makes the value the head position, as a fraction of the width, and
			// leaves the shaft at its default. Any other column makes the value an inset from both
			// the top and the bottom. Example: a row / ShapeScale of 0.25 on a height of 100 gives
			// a shaft of 100 − 2·25 = 50.
			if (((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327)
			{
				headWidth = Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale * bounds.Width;
				shaftHeight = bounds.Height - 2f * (bounds.Height * (5047f / ShapeScale));
			}
			else
			{
				headWidth = bounds.Width * (16136f / ShapeScale);
				shaftHeight = bounds.Height - 2f * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale * bounds.Height);
			}
			break;
		// With two adjustments, the first always sets the head position and the second always sets
		// the shaft inset.
		case 2:
			headWidth = Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale * bounds.Width;
			shaftHeight = bounds.Height - 2f * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale * bounds.Height);
			break;
		default:
			shaftHeight = bounds.Height - 2f * (bounds.Height * (5047f / ShapeScale));
			headWidth = bounds.Width * (16136f / ShapeScale);
			break;
		}
		// A shaft of zero or less with a head position equal to the full width gives an open path
		// of three lines that meet at the midpoint of the right edge. This shape ignores Direction
		// and does not close the figure.
		if (shaftHeight <= 0f && headWidth == bounds.Width)
		{
			points[0] = new PointF(bounds.X, bounds.Height / 2f + bounds.Y);
			points[1] = new PointF(bounds.Width + bounds.X, bounds.Y);
			points[2] = new PointF(bounds.Width + bounds.X, bounds.Height / 2f + bounds.Y);
			points[3] = new PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
			path.AddLine(points[0], points[2]);
			path.AddLine(points[1], points[2]);
			path.AddLine(points[2], points[3]);
			return path;
		}
		// With no shaft and no head width, the outline becomes a plain triangle that points in the
		// arrow's direction.
		if (shaftHeight <= 0f && headWidth <= 0f)
		{
			if (RenderContext2.Direction == 3 || RenderContext2.Direction == 4)
			{
				points[0] = new PointF(bounds.Width + bounds.X, bounds.Y);
				points[1] = new PointF(bounds.X, bounds.Height / 2f + bounds.Y);
				points[2] = new PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
			}
			else
			{
				points[0] = new PointF(bounds.X, bounds.Y);
				points[1] = new PointF(bounds.Width + bounds.X, bounds.Height / 2f + bounds.Y);
				points[2] = new PointF(bounds.X, bounds.Height + bounds.Y);
			}
			path.AddLine(points[0], points[1]);
			path.AddLine(points[1], points[2]);
			path.AddLine(points[2], points[0]);
			return path;
		}
		// Shaft edges lie (Height − shaftHeight)/2 in from the top and the bottom. headWidth is
		// the distance from the tail end to the head's base. For Direction 1 and 2 the base is at
		// X + headWidth and the tip is at the right midpoint. For 3 and 4 the base is at X + Width
		// − headWidth and the tip is at the left midpoint. Example: Width 100 and headWidth 60
		// leave 40 units of head. Any other Direction leaves all seven points at (0,0).
		switch (RenderContext2.Direction)
		{
		case 1:
			points[0] = new PointF(bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[1] = new PointF(headWidth + bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[2] = new PointF(headWidth + bounds.X, bounds.Y);
			points[3] = new PointF(bounds.Width + bounds.X, bounds.Height / 2f + bounds.Y);
			points[4] = new PointF(headWidth + bounds.X, bounds.Height + bounds.Y);
			points[5] = new PointF(headWidth + bounds.X, bounds.Height - (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[6] = new PointF(bounds.X, bounds.Height - (bounds.Height - shaftHeight) / 2f + bounds.Y);
			break;
		case 2:
			points[0] = new PointF(bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[1] = new PointF(headWidth + bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[2] = new PointF(headWidth + bounds.X, bounds.Y);
			points[3] = new PointF(bounds.Width + bounds.X, bounds.Height / 2f + bounds.Y);
			points[4] = new PointF(headWidth + bounds.X, bounds.Height + bounds.Y);
			points[5] = new PointF(headWidth + bounds.X, bounds.Height - (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[6] = new PointF(bounds.X, bounds.Height - (bounds.Height - shaftHeight) / 2f + bounds.Y);
			break;
		case 3:
			points[0] = new PointF(bounds.X, bounds.Height / 2f + bounds.Y);
			points[1] = new PointF(bounds.Width - headWidth + bounds.X, bounds.Y);
			points[2] = new PointF(bounds.Width - headWidth + bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[3] = new PointF(bounds.Width + bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[4] = new PointF(bounds.Width + bounds.X, (bounds.Height - shaftHeight) / 2f + shaftHeight + bounds.Y);
			points[5] = new PointF(bounds.Width - headWidth + bounds.X, bounds.Height - (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[6] = new PointF(bounds.Width - headWidth + bounds.X, bounds.Height + bounds.Y);
			break;
		case 4:
			points[0] = new PointF(bounds.X, bounds.Height / 2f + bounds.Y);
			points[1] = new PointF(bounds.Width - headWidth + bounds.X, bounds.Y);
			points[2] = new PointF(bounds.Width - headWidth + bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[3] = new PointF(bounds.Width + bounds.X, (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[4] = new PointF(bounds.Width + bounds.X, (bounds.Height - shaftHeight) / 2f + shaftHeight + bounds.Y);
			points[5] = new PointF(bounds.Width - headWidth + bounds.X, bounds.Height - (bounds.Height - shaftHeight) / 2f + bounds.Y);
			points[6] = new PointF(bounds.Width - headWidth + bounds.X, bounds.Height + bounds.Y);
			break;
		}
		path.AddLine(points[0], points[1]);
		path.AddLine(points[1], points[2]);
		path.AddLine(points[2], points[3]);
		path.AddLine(points[3], points[4]);
		path.AddLine(points[4], points[5]);
		path.AddLine(points[5], points[6]);
		path.AddLine(points[6], points[0]);
		path.CloseFigure();
		return path;
	}
}
