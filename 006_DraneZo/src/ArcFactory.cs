/*
 * Turns a bounding rectangle and two points into an ArcPathBuilder. Each point's angle around the
 * rectangle's center comes from Atan2, and the sweep from start to end is chosen by the requested
 * ArcDirection. Start and sweep are handed over in degrees. Only a point's direction from the
 * center counts, not its distance, so the points need not lie on the ellipse.
 */
using System;
using System.Drawing;

internal sealed class ArcFactory
{
	public ArcPathBuilder CreateArc(RectangleF rect_, PointF startPoint_, PointF endPoint_)
	{
		// Without a direction, the sweep takes the shorter way round.
		return this.CreateArc(rect_, startPoint_, endPoint_, ArcDirection.Shortest);
	}

	public ArcPathBuilder CreateArc(RectangleF rect_, PointF startPoint_, PointF endPoint_, ArcDirection anglePrecision_)
	{
		RectangleF ellipse_rect = rect_;
		PointF start_ellipse_point = startPoint_;
		PointF end_ellipse_point = endPoint_;
		SizeF half_ellipse_size = new SizeF(ellipse_rect.Width / 2f, ellipse_rect.Height / 2f);
		PointF ellipse_center = new PointF(ellipse_rect.X + half_ellipse_size.Width, ellipse_rect.Y + half_ellipse_size.Height);
		// Atan2 returns radians in [-π, π]. The start stays in radians until the sweep has been
		// computed from both angles.
		double start_angle = Math.Atan2((double)(start_ellipse_point.Y - ellipse_center.Y), (double)(start_ellipse_point.X - ellipse_center.X));
		double end_angle = Math.Atan2((double)(end_ellipse_point.Y - ellipse_center.Y), (double)(end_ellipse_point.X - ellipse_center.X));
		double sweep_angle = ArcFactory.ComputeSweepAngle(start_angle, end_angle, anglePrecision_);
		start_angle = AngleConverter.ToDegrees(start_angle);
		return new ArcPathBuilder(ellipse_rect, start_angle, sweep_angle);
	}

	private static double ComputeSweepAngle(double startAngle_, double endAngle_, ArcDirection anglePrecision_)
	{
		double angle_difference_in_rad = ArcFactory.GetAngleDifference(startAngle_, endAngle_, anglePrecision_);
		// Equal angles give a full 360-degree arc in every direction mode, because neither turn
		// adjustment fires when start equals end.
		if (angle_difference_in_rad == 0.0)
		{
			return 360.0;
		}
		if (anglePrecision_ == ArcDirection.Shortest)
		{
			// The raw difference lies in (-2π, 2π) and is folded into [-π, π]. For example, start
			// 170° and end -170° give -340°, which folds to +20°.
			angle_difference_in_rad = ArcFactory.NormalizeAngle(angle_difference_in_rad);
		}
		return AngleConverter.ToDegrees(angle_difference_in_rad);
	}

	private static double NormalizeAngle(double angleInRad_)
	{
		if (angleInRad_ > 3.141592653589793)
		{
			angleInRad_ -= 6.283185307179586;
		}
		else if (angleInRad_ < -3.141592653589793)
		{
			angleInRad_ += 6.283185307179586;
		}
		return angleInRad_;
	}

	private static double GetAngleDifference(double startAngle_, double endAngle_, ArcDirection anglePrecision_)
	{
		ArcDirection anglePrecision_2 = anglePrecision_;
		ArcDirection direction = anglePrecision_2;
		switch (direction)
		{
		case ArcDirection.Clockwise:
			// Clockwise adds a full turn to the end, so the difference is never negative.
			if (endAngle_ < startAngle_)
			{
				endAngle_ += 6.283185307179586;
			}
			break;
		case ArcDirection.CounterClockwise:
			// Counterclockwise adds a full turn to the start, so the difference is never positive.
			// For example, start 0 and end π/2 give -3π/2, a -270° sweep.
			if (endAngle_ > startAngle_)
			{
				startAngle_ += 6.283185307179586;
			}
			break;
		}
		return endAngle_ - startAngle_;
	}
}
