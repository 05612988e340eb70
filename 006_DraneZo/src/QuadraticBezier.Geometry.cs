/*
 * Represents a quadratic Bezier segment by three mutable points and evaluates it in power form,
 * B(t) = (a t + 2b) t + S, where a = S - 2C + E and b = C - S. Bounds come from ComputeExtrema,
 * which widens the endpoint range by the single interior extremum of each coordinate. The split
 * methods write into caller-supplied curves instead of returning new ones, and skip a null side.
 * Length is estimated by recursive halving, started from GetLengthWithTolerance.
 */
using System;
using System.Drawing;

/// <summary>
/// Quadratic Bezier curve segment.
/// </summary>
internal sealed partial class QuadraticBezier : CurveSegment2
{
	#region Fields

	/// <summary>
	/// These are public fields, so the split methods can assign X and Y of another instance's
	/// points in place. PointF is a struct, so editing a copied-out point would leave the curve
	/// unchanged.
	/// </summary>
	public PointF StartPoint;
	public PointF ControlPoint;
	public PointF EndPoint;
	/// <summary>
	/// Static and shared by every instance; it is incremented on each EstimateLength call and is
	/// never reset here.
	/// </summary>
	internal static int SplitCount;

	#endregion

	#region Constructors

	public QuadraticBezier(float startX, float startY, float controlX, float controlY, float endX, float endY)
	{
		StartPoint = new PointF(startX, startY);
		ControlPoint = new PointF(controlX, controlY);
		EndPoint = new PointF(endX, endY);
	}

	public QuadraticBezier(PointF start, PointF control, PointF end)
	{
		StartPoint = start;
		ControlPoint = control;
		EndPoint = end;
	}

	#endregion

	#region Methods

	public object LeftHalf()
	{
		return new QuadraticBezier(
			new PointF(StartPoint.X, StartPoint.Y),
			new PointF(ControlPoint.X, ControlPoint.Y),
			new PointF(EndPoint.X, EndPoint.Y));
	}

	public CurveSegment2 RightHalf()
	{
		return new QuadraticBezier(
			new PointF(EndPoint.X, EndPoint.Y),
			new PointF(ControlPoint.X, ControlPoint.Y),
			new PointF(StartPoint.X, StartPoint.Y));
	}

	/// <summary>
	/// Computes the minimum and maximum of one coordinate of the curve.
	/// </summary>
	internal static void ComputeExtrema(float start, float control, float end, float[] range)
	{
		// The range starts as the ordered endpoints; for a quadratic, the only other candidate is
		// one interior stationary point.
		if (end > start)
		{
			range[0] = start;
			range[1] = end;
		}
		else
		{
			range[0] = end;
			range[1] = start;
		}

		float quadratic = start - 2f * control + end;
		float linear = control - start;
		// With a = 0 the coordinate is linear in t, so the endpoints already bound it.
		if (quadratic == 0f)
		{
			return;
		}

		// B'(t) = 2(a t + b) is zero at t = -b/a; a stationary point at or past either end lies
		// off the segment. Example: start 0, control 2, end 0 gives a = -4, b = 2, t = 0.5 and
		// value 1, which widens [0,0] to [0,1].
		float t = -linear / quadratic;
		if (t <= 0f || t >= 1f)
		{
			return;
		}

		float value = ((start - 2f * control + end) * t + 2f * (control - start)) * t + start;
		if (value < range[0])
		{
			range[0] = value;
			// There is only one stationary point, so once one side has been extended nothing is
			// left to check.
			return;
		}

		if (value > range[1])
		{
			range[1] = value;
		}
	}

	public float GetMinX()
	{
		// Each getter allocates a fresh two-element array, because ComputeExtrema writes indexes 0
		// and 1.
		float[] range = new float[2];
		ComputeExtrema(StartPoint.X, ControlPoint.X, EndPoint.X, range);
		return range[0];
	}

	public float GetMaxX()
	{
		float[] range = new float[2];
		ComputeExtrema(StartPoint.X, ControlPoint.X, EndPoint.X, range);
		return range[1];
	}

	public float GetMinY()
	{
		float[] range = new float[2];
		ComputeExtrema(StartPoint.Y, ControlPoint.Y, EndPoint.Y, range);
		return range[0];
	}

	public float GetMaxY()
	{
		float[] range = new float[2];
		ComputeExtrema(StartPoint.Y, ControlPoint.Y, EndPoint.Y, range);
		return range[1];
	}

	public RectangleF GetBounds()
	{
		float[] xRange = new float[2];
		ComputeExtrema(StartPoint.X, ControlPoint.X, EndPoint.X, xRange);
		float[] yRange = new float[2];
		ComputeExtrema(StartPoint.Y, ControlPoint.Y, EndPoint.Y, yRange);
		// Width or height is zero when that coordinate stays constant along the curve.
		return new RectangleF(xRange[0], yRange[0], xRange[1] - xRange[0], yRange[1] - yRange[0]);
	}

	public PointF GetTangent(float t)
	{
		// Derivative B'(t) = 2a t + 2b, not normalized, so its length scales with the curve; it is
		// the zero vector when all three points coincide.
		float x = 2f * (StartPoint.X - 2f * ControlPoint.X + EndPoint.X) * t + 2f * (ControlPoint.X - StartPoint.X);
		float y = 2f * (StartPoint.Y - 2f * ControlPoint.Y + EndPoint.Y) * t + 2f * (ControlPoint.Y - StartPoint.Y);
		return new PointF(x, y);
	}

	public PointF PointAt(float t)
	{
		// Horner form of B(t). The value of t is not clamped, so values outside [0,1] extrapolate
		// along the same parabola.
		float x = ((StartPoint.X - 2f * ControlPoint.X + EndPoint.X) * t + 2f * (ControlPoint.X - StartPoint.X)) * t + StartPoint.X;
		float y = ((StartPoint.Y - 2f * ControlPoint.Y + EndPoint.Y) * t + 2f * (ControlPoint.Y - StartPoint.Y)) * t + StartPoint.Y;
		return new PointF(x, y);
	}

	public CurveSegment2 Segment(float from, float to)
	{
		float length = to - from;
		PointF start = PointAt(from);
		PointF tangent = GetTangent(from);
		// The control point is B(from) + B'(from)·(to - from)/2, which reproduces the exact piece
		// between the two parameters. When from is greater than to, the piece comes back reversed;
		// for example, Segment(1, 0) returns E, C, S.
		PointF control = new PointF(start.X + 0.5f * length * tangent.X, start.Y + 0.5f * length * tangent.Y);
		PointF end = PointAt(to);
		return new QuadraticBezier(start, control, end);
	}

	public void SplitInHalf(QuadraticBezier left, QuadraticBezier right)
	{
		// A null argument stands for an unwanted half; when both are null, nothing is computed.
		if (left == null && right == null)
		{
			return;
		}

		// mid is B(0.5) = a/4 + b + S and offset is B'(0.5)/4. Stepping one offset back and
		// forward from the midpoint gives the halves' control points (S+C)/2 and (C+E)/2.
		float midX = (StartPoint.X - 2f * ControlPoint.X + EndPoint.X) * 0.25f + (ControlPoint.X - StartPoint.X) + StartPoint.X;
		float midY = (StartPoint.Y - 2f * ControlPoint.Y + EndPoint.Y) * 0.25f + (ControlPoint.Y - StartPoint.Y) + StartPoint.Y;
		float offsetX = (StartPoint.X - 2f * ControlPoint.X + EndPoint.X) * 0.25f + (ControlPoint.X - StartPoint.X) * 0.5f;
		float offsetY = (StartPoint.Y - 2f * ControlPoint.Y + EndPoint.Y) * 0.25f + (ControlPoint.Y - StartPoint.Y) * 0.5f;

		if (left != null)
		{
			left.StartPoint.X = StartPoint.X;
			left.StartPoint.Y = StartPoint.Y;
			left.ControlPoint.X = midX - offsetX;
			left.ControlPoint.Y = midY - offsetY;
			left.EndPoint.X = midX;
			left.EndPoint.Y = midY;
		}

		if (right != null)
		{
			right.StartPoint.X = midX;
			right.StartPoint.Y = midY;
			right.ControlPoint.X = midX + offsetX;
			right.ControlPoint.Y = midY + offsetY;
			right.EndPoint.X = EndPoint.X;
			right.EndPoint.Y = EndPoint.Y;
		}
	}

	internal float EstimateLength(float firstSide, float secondSide, float tolerance)
	{
		SplitCount++;
		QuadraticBezier half;
		float dx = EndPoint.X - StartPoint.X;
		float dy = EndPoint.Y - StartPoint.Y;
		float chord = (float)Math.Sqrt(dx * dx + dy * dy);
		float polygon = firstSide + secondSide;
		// The two control-polygon legs bound the arc length from above and the chord bounds it
		// from below. Once the polygon is shorter than the tolerance, or within the tolerance of
		// the chord, their average is returned.
		if (polygon < tolerance)
		{
			return (polygon + chord) * 0.5f;
		}

		if (polygon - chord < tolerance)
		{
			return (polygon + chord) * 0.5f;
		}

		half = new QuadraticBezier();
		// The midpoint (S + 2C + E)/4 equals B(0.5). Subtracting or adding a quarter of the chord
		// gives the control points (S+C)/2 and (C+E)/2.
		float midX = (StartPoint.X + 2f * ControlPoint.X + EndPoint.X) * 0.25f;
		float midY = (StartPoint.Y + 2f * ControlPoint.Y + EndPoint.Y) * 0.25f;
		dx = 0.25f * dx;
		dy = 0.25f * dy;
		half.StartPoint.X = StartPoint.X;
		half.StartPoint.Y = StartPoint.Y;
		half.ControlPoint.X = midX - dx;
		half.ControlPoint.Y = midY - dy;
		half.EndPoint.X = midX;
		half.EndPoint.Y = midY;
		// Each half gets half the tolerance, so the allowance summed over a level stays equal to
		// the parent's.
		float length = half.EstimateLength(Distance(half.StartPoint, half.ControlPoint), Distance(half.ControlPoint, half.EndPoint), tolerance * 0.5f);
		// The left half's length is already stored, so the same scratch curve is rewritten as the
		// right half; each deeper call allocates its own scratch curve.
		half.StartPoint.X = midX;
		half.StartPoint.Y = midY;
		half.ControlPoint.X = midX + dx;
		half.ControlPoint.Y = midY + dy;
		half.EndPoint.X = EndPoint.X;
		half.EndPoint.Y = EndPoint.Y;
		return length + half.EstimateLength(Distance(half.StartPoint, half.ControlPoint), Distance(half.ControlPoint, half.EndPoint), tolerance * 0.5f);
	}

	private static float Distance(PointF a, PointF b)
	{
		float x = b.X - a.X;
		float y = b.Y - a.Y;
		return (float)Math.Sqrt(x * x + y * y);
	}

	public float GetLength()
	{
		// Uses a relative tolerance of 1e-6 of the control-polygon length.
		return GetLengthWithTolerance(1e-06f);
	}

	public float GetLengthWithTolerance(float relativeTolerance)
	{
		float dx = ControlPoint.X - StartPoint.X;
		float dy = ControlPoint.Y - StartPoint.Y;
		float firstSide = (float)Math.Sqrt(dx * dx + dy * dy);
		dx = EndPoint.X - ControlPoint.X;
		dy = EndPoint.Y - ControlPoint.Y;
		float secondSide = (float)Math.Sqrt(dx * dx + dy * dy);
		// The absolute tolerance scales with the control polygon. Example: (0,0), (1,1), (2,0) has
		// legs of about 1.414 each, a polygon of 2.828 and a chord of 2. The tolerance is then
		// about 2.8e-6, and the gap of 0.828 exceeds it, so the curve is split.
		float tolerance = relativeTolerance * (firstSide + secondSide);
		return EstimateLength(firstSide, secondSide, tolerance);
	}

	public void SplitInHalf(CurveSegment2 left, CurveSegment2 right)
	{
		// Arguments of another curve type become null through as, and so are left untouched.
		SplitInHalf(left as QuadraticBezier, right as QuadraticBezier);
	}

	public void SplitAt(float t, CurveSegment2 first, CurveSegment2 second)
	{
		SplitAt(t, first as QuadraticBezier, second as QuadraticBezier);
	}

	public void SplitAt(float t, QuadraticBezier first, QuadraticBezier second)
	{
		// From the point and tangent at t, the left control is B(t) - B'(t)·t/2 and the right
		// control is B(t) + B'(t)·(1-t)/2. These equal the controls that Segment(0, t) and
		// Segment(t, 1) produce. Unlike SplitInHalf, this method does not return early when both
		// sides are null.
		PointF point = PointAt(t);
		PointF tangent = GetTangent(t);

		if (first != null)
		{
			first.StartPoint.X = StartPoint.X;
			first.StartPoint.Y = StartPoint.Y;
			first.ControlPoint.X = point.X - tangent.X * t * 0.5f;
			first.ControlPoint.Y = point.Y - tangent.Y * t * 0.5f;
			first.EndPoint.X = point.X;
			first.EndPoint.Y = point.Y;
		}

		if (second != null)
		{
			second.StartPoint.X = point.X;
			second.StartPoint.Y = point.Y;
			second.ControlPoint.X = point.X + tangent.X * (1f - t) * 0.5f;
			second.ControlPoint.Y = point.Y + tangent.Y * (1f - t) * 0.5f;
			second.EndPoint.X = EndPoint.X;
			second.EndPoint.Y = EndPoint.Y;
		}
	}

	#endregion
}
