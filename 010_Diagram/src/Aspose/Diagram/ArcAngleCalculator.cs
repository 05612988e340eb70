/*
 * Converts an arc given by its bounding rectangle and two points into an ArcGeometry holding the
 * bounds, a start angle and a sweep, both in degrees. Angles are taken with Math.Atan2 from the
 * rectangle's center, and the ArcDirection decides how the gap between the two angles becomes a
 * sweep.
 */
using System;
using System.Drawing;

namespace Aspose.Diagram
{
	internal sealed class ArcAngleCalculator
	{
		public ArcAngleCalculator() : base()
		{
		}

		public ArcGeometry Calculate(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end)
		{
			// Shortest mode keeps the sweep within plus or minus 180 degrees, except for the
			// full-circle case.
			return this.CalculateWithMode(bounds, start, end, ArcDirection.Shortest);
		}

		public ArcGeometry CalculateWithMode(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, ArcDirection direction)
		{
			double startAngle;
			double endAngle;
			double sweep;

			System.Drawing.SizeF radius = new System.Drawing.SizeF(bounds.Width / 2, bounds.Height / 2);

			System.Drawing.PointF center = new System.Drawing.PointF(bounds.X + radius.Width, bounds.Y + radius.Height);

			startAngle = Math.Atan2(start.Y - center.Y, start.X - center.X);

			endAngle = Math.Atan2(end.Y - center.Y, end.X - center.X);

			// Example: bounds (0,0,100,50) give center (50,25); start (100,25) gives 0 and end
			// (50,50) gives π/2, so Shortest and Clockwise yield 90 while CounterClockwise yields
			// -270.
			sweep = this.ComputeSweep(startAngle, endAngle, direction);

			startAngle = UnitConverter3.ToDegrees(startAngle);

			return new ArcGeometry(bounds, startAngle, sweep);
		}

		private double ComputeSweep(double startAngle, double endAngle, ArcDirection direction)
		{
			double sweep = this.RawSweep(startAngle, endAngle, direction);

			// Equal start and end angles are read as a full circle; this value is already in
			// degrees, so it skips the conversion below.
			if (sweep == 0)
			{
				return 360;
			}

			if (direction == ArcDirection.Shortest)
			{
				sweep = this.NormalizeAngle(sweep);
			}

			return UnitConverter3.ToDegrees(sweep);
		}

		/// <summary>
		/// Folds a raw difference from [-2π, 2π] into [-π, π] with a single correction. Example:
		/// 135° to -135° gives -270°, which folds to 90°.
		/// </summary>
		private double NormalizeAngle(double angle)
		{
			if (angle > Math.PI)
			{
				angle = angle - (2 * Math.PI);
			}
			else if (angle < -Math.PI)
			{
				angle = angle + (2 * Math.PI);
			}

			return angle;
		}

		/// <summary>
		/// Clockwise adds a turn to the end angle when it is below the start, so its sweep is zero
		/// or positive. CounterClockwise adds a turn to the start when it is below the end, so its
		/// sweep is zero or negative. Shortest keeps the plain difference.
		/// </summary>
		private double RawSweep(double startAngle, double endAngle, ArcDirection direction)
		{
			ArcDirection mode = direction;

			switch (mode)
			{
				case ArcDirection.Clockwise:
					if (endAngle < startAngle)
					{
						endAngle = endAngle + (2 * Math.PI);
					}
					break;
				case ArcDirection.CounterClockwise:
					if (endAngle > startAngle)
					{
						startAngle = startAngle + (2 * Math.PI);
					}
					break;
			}

			return (endAngle - startAngle);
		}
	}
}
