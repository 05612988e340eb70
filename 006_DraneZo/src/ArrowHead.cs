/*
 * Builds the drawing operators for an arrowhead at a tip point, aimed along the line from a tail
 * point. BuildSegments calls AddSide once per side. AddSide rotates the tail about the tip, and
 * GetSidePoint then places an end point 10 units from the tip. Each side becomes a move to the tip
 * and a line out to that point, and one stroke operator ends the list.
 */
using System;

using System.Collections.Generic;

using System.Drawing;

internal sealed class ArrowHead
{
	private readonly PointF tip;

	private readonly PointF tail;

	public ArrowHead(PointF tipPoint, PointF tailPoint)
	{
		tip = tipPoint;
		tail = tailPoint;
	}

	public IList<IContentWriter2> BuildSegments()
	{
		IList<IContentWriter2> result = new List<IContentWriter2>();
		AddSide(1.0, result);
		AddSide(-1.0, result);
		result.Add(new StrokePathOperator());
		return result;
	}

	private void AddSide(double side, IList<IContentWriter2> segments)
	{
		double x = tip.X;
		double y = tip.Y;
		// The angle is 0.349 radians (about 20 degrees), and side flips its sign so the two barbs
		// open symmetrically about the tip-tail line.
		PointF rotated = Rotate(tail, tip, side * 0.34906585039886591);
		segments.Add(new MoveToPoint(x, y));
		PointF pointF = GetSidePoint(side, rotated);
		segments.Add(new LineToOperator((double)pointF.X, (double)pointF.Y));
	}

	private PointF GetSidePoint(double side, PointF point)
	{
		// Worked case: tip (0,0), tail (-100,0), side 1 rotates to about (-93.97,-34.20), so the
		// angle is about 0.349 and the lengths are 9.40 and 3.42. The tail lies left of the tip,
		// so X is negated, and equal Y lets side choose +1, which ends at (-9.40, 3.42). Side -1
		// gives (-9.40, -3.42).
		double num = Math.Atan((point.Y - tip.Y) / (point.X - tip.X));
		float num2 = Math.Abs((float)(10.0 * Math.Cos(num)));
		float num3 = Math.Abs((float)(10.0 * Math.Sin(num)));
		int num4;
		// The signs come from where the tail lies relative to the tip, not from the rotated point.
		// When the tail is level with the tip on an axis, the side value picks the sign.
		if (tail.X > tip.X)
		{
			num4 = 1;
		}
		else if (tail.X < tip.X)
		{
			num4 = -1;
		}
		else
		{
			num4 = (int)side;
		}
		int num5;
		if (tail.Y > tip.Y)
		{
			num5 = 1;
		}
		else if (tail.Y < tip.Y)
		{
			num5 = -1;
		}
		else
		{
			num5 = (int)side;
		}
		return new PointF(tip.X + (float)num4 * num2, tip.Y + (float)num5 * num3);
	}

	/// <summary>
	/// Rotates point about center by angle radians: the offset from center is turned by the
	/// standard 2D rotation, then center is added back.
	/// </summary>
	private static PointF Rotate(PointF point, PointF center, double angle)
	{
		double num = Math.Cos(angle);
		double num2 = Math.Sin(angle);
		PointF pointF = new PointF();
		pointF.X = (float)(num * (point.X - center.X) - num2 * (point.Y - center.Y) + center.X);
		pointF.Y = (float)(num2 * (point.X - center.X) + num * (point.Y - center.Y) + center.Y);
		return pointF;
	}
}
