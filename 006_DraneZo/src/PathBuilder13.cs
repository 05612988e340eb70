/*
 * Turns rows of relative coefficients into a closed outline for one corner of a rectangle. Each
 * public method picks one static coefficient table and passes it to BuildPath. BuildPath maps
 * every row to up to three points, scaled by the bounds and by clamped radii. The matching
 * segmentTypes entry then starts the outline, extends it with a line, or extends it with a
 * four-point shape. The current point carries from row to row, so row order is drawing order.
 */
using System;
using System.Drawing;

internal sealed class PathBuilder13
{
	// Fields
	private int[] segmentTypes;
	private static double[][] topLeftCoefficients;
	private static double[][] topRightCoefficients;
	private static double[][] bottomLeftCoefficients;
	private static double[][] bottomRightCoefficients;
	private static double curveOffset = 0.5 - 0.6666666666666666 * (Math.Sqrt(2d) - 1d);

	// Methods
	internal ClosedPath BuildTopLeftPath(RectangleF bounds, PointF firstRadius, PointF secondRadius)
	{
		double[][] coefficients = topLeftCoefficients;
		RectangleF rect = bounds;
		PointF first = firstRadius;
		PointF second = secondRadius;
		ClosedPath path = this.BuildPath(coefficients, rect, first, second);
		return path;
	}

	internal ClosedPath BuildTopRightPath(RectangleF bounds, PointF firstRadius, PointF secondRadius)
	{
		double[][] coefficients = topRightCoefficients;
		RectangleF rect = bounds;
		PointF first = firstRadius;
		PointF second = secondRadius;
		ClosedPath path = this.BuildPath(coefficients, rect, first, second);
		return path;
	}

	internal ClosedPath BuildBottomLeftPath(RectangleF bounds, PointF firstRadius, PointF secondRadius)
	{
		double[][] coefficients = bottomLeftCoefficients;
		RectangleF rect = bounds;
		PointF first = firstRadius;
		PointF second = secondRadius;
		ClosedPath path = this.BuildPath(coefficients, rect, first, second);
		return path;
	}

	internal ClosedPath BuildBottomRightPath(RectangleF bounds, PointF firstRadius, PointF secondRadius)
	{
		double[][] coefficients = bottomRightCoefficients;
		RectangleF rect = bounds;
		PointF first = firstRadius;
		PointF second = secondRadius;
		ClosedPath path = this.BuildPath(coefficients, rect, first, second);
		return path;
	}

	private ClosedPath BuildPath(double[][] coefficients, RectangleF bounds, PointF firstRadius, PointF secondRadius)
	{
		PointF next;
		ClosedPath path = new ClosedPath();
		int index;
		PointF current = PointF.Empty;

		// The extra pass at index == Length only breaks, so the rows processed are exactly 0 to
		// Length-1.
		for (index = 0; index <= coefficients.Length; index++)
		{
			var num = new float[6];
			if (index == coefficients.Length)
				break;

			int num2 = 0;
			var array = coefficients[index];
			// Rows 0 and 1 use firstRadius and later rows use secondRadius; each radius is capped
			// at the bounds width or height, so it cannot reach past the rectangle.
			float num3 = Math.Min(bounds.Width, index <= 1 ? firstRadius.X : secondRadius.X);
			float num4 = Math.Min(bounds.Height, index <= 1 ? firstRadius.Y : secondRadius.Y);
			int k;
			for (k = 0; k < array.Length; k += 4)
			{
				// Each group of four coefficients gives one point, with x = X + a*Width + b*rx;
				// for X=10, Width=100, rx=20, a=1 and b=-1 this yields 90, twenty units in from
				// the right edge.
				num[num2++] = (float)(bounds.X + array[k] * bounds.Width + array[k + 1] * num3);
				num[num2++] = (float)(bounds.Y + array[k + 2] * bounds.Height + array[k + 3] * num4);
			}

			switch (segmentTypes[index])
			{
				case 0:
					current = new PointF(num[0], num[1]);
					continue;
				case 1:
					next = new PointF(num[0], num[1]);
					path.AddLine(current, next);
					current = next;
					continue;
				case 3:
					break;
				default:
					continue;
			}

			// The third point ends the shape and becomes the start of the next segment.
			PointF point = new PointF(num[4], num[5]);
			PathShape3 value = new PathShape3(current, new PointF(num[0], num[1]), new PointF(num[2], num[3]), point);
			current = point;
			path.AddChild(value);
		}

		return path;
	}
}
