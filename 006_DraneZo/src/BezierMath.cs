/*
 * Finds points and unit tangents on a cubic Bezier curve by distance along the curve rather than
 * by curve parameter. ArcLength integrates the curve's speed with a 20-point quadrature built from
 * the node and weight tables. FindParameterForLength searches for the parameter whose arc length
 * matches the requested distance. CubicPoint or CubicDerivative then evaluates the curve at that
 * parameter. The public methods split the four control points into X and Y arrays, which every
 * private helper shares.
 */
using System;
using System.Drawing;

internal static class BezierMath
{
	private static readonly double[,] QuadratureNodes;

	private static readonly double[,] QuadratureWeights;

	/// <summary>
	/// Returns the curve length from parameter 0 to c. The derivative of a cubic is a quadratic
	/// with coefficients 3*(P[i+1]-P[i]), so the speed at each sample is the length of that
	/// quadratic's vector. Nodes on [-1,1] are mapped onto [0,c] as half*node+half, where half is
	/// c/2, and the weighted sum is scaled by half; for c=1, half is 0.5.
	/// </summary>
	private static double ArcLength(float[] a, float[] b, double c)
	{
		int num3 = default(int);
		int num4 = default(int);
		double num7 = default(double);
		double num6 = default(double);
		double num5 = default(double);
		float num2 = 3f * (a[1] - a[0]);
		float num = 3f * (a[2] - a[1]);
		float num11 = 3f * (a[3] - a[2]);
		float num8 = 3f * (b[1] - b[0]);
		float num12 = 3f * (b[2] - b[1]);
		float num13 = 3f * (b[3] - b[2]);
		// Only row 20 of the node and weight tables is read, so each call samples exactly 20
		// points.
		num3 = 20;
		num4 = 0;
		num7 = c / 2.0;
		num6 = 0.0;
		for (int i = num4; i < num3; i++)
		{
			double num9 = num7 * QuadratureNodes[num3, i] + num7;
			double num10 = 1.0 - num9;
			num5 = num10 * num10 * (double)num2 + 2.0 * num10 * num9 * (double)num + num9 * num9 * (double)num11;
			double num14 = num10 * num10 * (double)num8 + 2.0 * num10 * num9 * (double)num12 + num9 * num9 * (double)num13;
			num6 += QuadratureWeights[num3, i] * System.Math.Sqrt(num5 * num5 + num14 * num14);
		}
		return num7 * num6;
	}

	/// <summary>
	/// a is the target length, b is the total length and c gives the length up to a parameter. The
	/// first guess is linear: a=5 and b=10 give 0.5. The first step is the remaining length divided
	/// by b. Each round moves a step forward if that lowers the relative error, otherwise a step
	/// back, and otherwise halves the step.
	/// </summary>
	private static double FindParameterForLength(double a, double b, Func<double, double> c)
	{
		double num = 1.0;
		double num2 = a / b;
		double num3 = (a - c(num2)) / b;
		int num4 = 0;
		// Only improving moves are kept, and the search ends once the best relative error reaches
		// 0.1 or less.
		while (num > 0.1)
		{
			double num5 = c(num2 + num3);
			double num6 = System.Math.Abs(a - num5) / b;
			if (num6 < num)
			{
				num = num6;
				num2 += num3;
			}
			else
			{
				double num7 = c(num2 - num3);
				double num8 = System.Math.Abs(a - num7) / b;
				if (num8 < num)
				{
					num = num8;
					num2 -= num3;
				}
				else
				{
					num3 /= 2.0;
				}
			}
			// After 501 rounds the best parameter found so far is returned, even if it is outside
			// the tolerance.
			if (++num4 > 500)
			{
				break;
			}
		}
		return num2;
	}

	/// <summary>
	/// Evaluates a quadratic Bezier in Bernstein form. Here it is used for the derivative of a
	/// cubic.
	/// </summary>
	private static PointF QuadraticPoint(float[] a, float[] b, double c)
	{
		double x = (1.0 - c) * (1.0 - c) * (double)a[0] + 2.0 * (1.0 - c) * c * (double)a[1] + c * c * (double)a[2];
		double y = (1.0 - c) * (1.0 - c) * (double)b[0] + 2.0 * (1.0 - c) * c * (double)b[1] + c * c * (double)b[2];
		return new PointF((float)x, (float)y);
	}

	/// <summary>
	/// The derivative's control points are three times the differences of neighbouring control
	/// points, the same coefficients ArcLength uses.
	/// </summary>
	private static PointF CubicDerivative(float[] a, float[] b, double c)
	{
		float[] array = new float[3]
		{
			3f * (a[1] - a[0]),
			3f * (a[2] - a[1]),
			0f
		};
		array[2] = 3f * (a[3] - a[2]);
		return QuadraticPoint(array, new float[3]
		{
			3f * (b[1] - b[0]),
			3f * (b[2] - b[1]),
			3f * (b[3] - b[2])
		}, c);
	}

	/// <summary>
	/// a is the distance from the start point. When the derivative has zero length at that spot,
	/// (0,0) is returned instead of dividing by zero.
	/// </summary>
	public static PointF UnitTangentAtLength(double a, PointF b, PointF c, PointF d, PointF e)
	{
		float[] a2 = new float[4] { b.X, c.X, d.X, e.X };
		float[] b2 = new float[4] { b.Y, c.Y, d.Y, e.Y };
		double c2 = FindParameterForLength(a, ArcLength(a2, b2, 1.0), (double t) => ArcLength(a2, b2, t));
		PointF result = CubicDerivative(a2, b2, c2);
		double num = System.Math.Sqrt(result.X * result.X + result.Y * result.Y);
		PointF empty = PointF.Empty;
		if (num > 0.0)
		{
			return new PointF((float)((double)result.X / num), (float)((double)result.Y / num));
		}
		return empty;
	}

	/// <summary>
	/// Normalizes the vector from (a,b) to (c,d); for example (0,0) to (3,4) gives (0.6,0.8).
	/// </summary>
	public static PointF UnitDirection(float a, float b, float c, float d)
	{
		double num = System.Math.Sqrt((double)((c - a) * (c - a) + (d - b) * (d - b)));
		return new PointF((float)((double)(c - a) / num), (float)((double)(d - b) / num));
	}

	private static PointF CubicPoint(float[] a, float[] b, double c)
	{
		double x = (1.0 - c) * (1.0 - c) * (1.0 - c) * (double)a[0] + 3.0 * (1.0 - c) * (1.0 - c) * c * (double)a[1] + 3.0 * (1.0 - c) * c * c * (double)a[2] + c * c * c * (double)a[3];
		double y = (1.0 - c) * (1.0 - c) * (1.0 - c) * (double)b[0] + 3.0 * (1.0 - c) * (1.0 - c) * c * (double)b[1] + 3.0 * (1.0 - c) * c * c * (double)b[2] + c * c * c * (double)b[3];
		return new PointF((float)x, (float)y);
	}

	/// <summary>
	/// a is the distance from b along the curve b-c-d-e. The parameter comes from the same search
	/// UnitTangentAtLength uses.
	/// </summary>
	public static PointF CubicPointAtLength(double a, PointF b, PointF c, PointF d, PointF e)
	{
		float[] b2 = new float[4] { b.X, c.X, d.X, e.X };
		float[] c2 = new float[4] { b.Y, c.Y, d.Y, e.Y };
		double a2 = FindParameterForLength(a, ArcLength(b2, c2, 1.0), (double t) => ArcLength(b2, c2, t));
		return CubicPoint(b2, c2, a2);
	}
}
