/*
 * Builds a 2x2 orientation matrix for a text segment and maps points and rectangles through it.
 * FromPage takes the direction either from the inverted combined graphics-state transform or from
 * the segment's rotation angle, and falls back to identity when neither applies. The bounds
 * methods transform all four rectangle corners and take the extreme values.
 */
using System;
using DraneZo;

/// <summary>
/// Transform matrix
///  | m0 m1 0 |
///  | m2 m3 0 |
/// </summary>
internal readonly struct Matrix2D
{
	internal readonly double M11;

	internal readonly double M12;

	internal readonly double M21;

	internal readonly double M22;

	private Matrix2D(double m11, double m12, double m21, double m22)
	{
		M11 = m11;
		M12 = m12;
		M21 = m21;
		M22 = m22;
	}

	internal static Matrix2D FromPage(TextSegment3 segment)
	{
		AffineMatrix6 matrix;
		double m11 = 1.0;
		double m12 = 0.0;
		double m21 = 0.0;
		double m22 = 1.0;
		if (segment != null && segment.GetGraphicsState() != null && segment.GetGraphicsState().gdun() != null && segment.GetGraphicsState().gdul() != null)
		{
			// The product of gdul and gdun is inverted. Its A and C entries give the direction,
			// normalized, and a near-zero direction keeps the default (1, 0).
			matrix = segment.GetGraphicsState().gdul().Multiply(segment.GetGraphicsState().gdun());
			matrix = TextSegment3.InvertTransform(matrix);
			double x = matrix.GetA();
			double y = matrix.GetC();
			Normalize(ref x, ref y);
			if (Math.Abs(x) > 1E-05 || Math.Abs(y) > 1E-05)
			{
				m11 = x;
				m12 = y;
			}
			// The second row is the first turned by 90 degrees and is flipped when the inverse has
			// a negative determinant. With direction (1, 0) and determinant -2, the rows become
			// (1, 0) and (0, -1).
			double sign = ((matrix.GetA() * matrix.GetD() - matrix.GetB() * matrix.GetC() >= 0.0) ? 1 : (-1));
			m21 = (0.0 - m12) * sign;
			m22 = m11 * sign;
		}
		else if (segment != null && segment.IsRotated())
		{
			double angle = segment.GetAngle();
			m11 = Math.Cos(angle);
			m12 = Math.Sin(angle);
			m21 = 0.0 - m12;
			m22 = m11;
		}
		Normalize(ref m11, ref m12);
		Normalize(ref m21, ref m22);
		return new Matrix2D(m11, m12, m21, m22);
	}

	internal double TransformX(double x, double y)
	{
		return x * M11 + y * M12;
	}

	internal double TransformY(double x, double y)
	{
		return x * M21 + y * M22;
	}

	/// <summary>
	/// Uses the transpose of what TransformX and TransformY apply; because FromPage gives
	/// orthonormal rows, this maps in the opposite direction.
	/// </summary>
	internal Extent TransformPoint(double x, double y)
	{
		return new Extent(M11 * x + M21 * y, M12 * x + M22 * y);
	}

	internal double TransformedMinX(Rectangle rect)
	{
		GetBounds(rect, isX: true, out var min, out var _);
		return min;
	}

	internal double TransformedMaxX(Rectangle rect)
	{
		GetBounds(rect, isX: true, out var _, out var max);
		return max;
	}

	internal double TransformedMinY(Rectangle rect)
	{
		GetBounds(rect, isX: false, out var min, out var _);
		return min;
	}

	internal double TransformedMaxY(Rectangle rect)
	{
		GetBounds(rect, isX: false, out var _, out var max);
		return max;
	}

	/// <summary>
	/// Under rotation the corners move, so all four are tested. A 90-degree matrix maps the box
	/// (0,0)-(2,1) to an X range of 0 to 1.
	/// </summary>
	private void GetBounds(Rectangle rect, bool isX, out double min, out double max)
	{
		double lLX = rect.LLX;
		double lLY = rect.LLY;
		double uRX = rect.URX;
		double uRY = rect.URY;
		double corner1 = (isX ? TransformX(lLX, lLY) : TransformY(lLX, lLY));
		double corner2 = (isX ? TransformX(lLX, uRY) : TransformY(lLX, uRY));
		double corner3 = (isX ? TransformX(uRX, lLY) : TransformY(uRX, lLY));
		double corner4 = (isX ? TransformX(uRX, uRY) : TransformY(uRX, uRY));
		min = Math.Min(Math.Min(corner1, corner2), Math.Min(corner3, corner4));
		max = Math.Max(Math.Max(corner1, corner2), Math.Max(corner3, corner4));
	}

	/// <summary>
	/// Vectors shorter than 1e-5 are left unchanged rather than divided by a near-zero length.
	/// </summary>
	private static void Normalize(ref double x, ref double y)
	{
		double length = Math.Sqrt(x * x + y * y);
		if (!(length <= 1E-05))
		{
			x /= length;
			y /= length;
		}
	}
}
