/*
 * Immutable pair of float coordinates with component-wise arithmetic, interpolation, dot product,
 * affine transformation and conversion to and from PointF. Equality and IsNearZero allow a
 * per-component tolerance of 0.0001, and text output is built in a pooled StringBuilder.
 */
using System;
using System.Globalization;
using System.Text;

#pragma warning disable CS1591
#pragma warning disable SA1600

internal partial struct Vector2 : IEquatable<Vector2>
{
	public static readonly Vector2 Zero = default(Vector2);

	public static readonly Vector2 One = new Vector2(1f, 1f);

	public readonly float X;

	public readonly float Y;

	public Vector2(float x, float y)
	{
		X = x;
		Y = y;
	}

	public static explicit operator System.Drawing.PointF(Vector2 v)
	{
		return new System.Drawing.PointF(v.X, v.Y);
	}

	public static explicit operator Vector2(System.Drawing.PointF v)
	{
		return new Vector2(v.X, v.Y);
	}

	public static Vector2 operator +(Vector2 l, Vector2 r) => new Vector2(l.X + r.X, l.Y + r.Y);

	public static Vector2 operator -(Vector2 l, Vector2 r) => new Vector2(l.X - r.X, l.Y - r.Y);

	/// <summary>
	/// Subtracting from Zero gives (-X, -Y).
	/// </summary>
	public static Vector2 operator -(Vector2 a) => Zero - a;

	public static Vector2 operator *(Vector2 l, Vector2 r) => new Vector2(l.X * r.X, l.Y * r.Y);

	public static Vector2 operator *(float l, Vector2 r) => new Vector2(l, l) * r;

	public static Vector2 operator *(Vector2 l, float r) => l * new Vector2(r, r);

	public static Vector2 operator /(Vector2 l, Vector2 r) => new Vector2(l.X / r.X, l.Y / r.Y);

	public static Vector2 operator /(Vector2 v, float s) => v / new Vector2(s);

	public static bool operator ==(Vector2 lhs, Vector2 rhs) => lhs.Equals(rhs);

	public static bool operator !=(Vector2 lhs, Vector2 rhs) => !(lhs == rhs);

	/// <summary>
	/// a = 0 gives v1 and a = 1 gives v2, so (0, 0) to (10, 4) at 0.25 gives (2.5, 1); values of a
	/// outside 0 to 1 extrapolate.
	/// </summary>
	public static Vector2 Lerp(Vector2 v1, Vector2 v2, float a) => new Vector2(v1.X * (1f - a) + v2.X * a, v1.Y * (1f - a) + v2.Y * a);

	public static float Dot(Vector2 lhs, Vector2 rhs) => lhs.X * rhs.X + lhs.Y * rhs.Y;

	internal bool IsNearZero()
	{
		return Math.Abs(X) < 0.0001f && Math.Abs(Y) < 0.0001f;
	}

	internal float Length()
	{
		return (float)Math.Sqrt(X * X + Y * Y);
	}

	/// <summary>
	/// Multiplies a vector by a matrix. 
	/// </summary>
	/// <param name="vector">
	/// The vector.
	/// </param>
	/// <param name="matrix">
	/// The matrix.
	/// </param>
	/// <returns>
	/// A new transformed vector.
	/// </returns>
	public static Vector2 Transform(Vector2 vector, IPathBuilder4 matrix)
	{
		// Applies the getters as an affine matrix: x' = X*GetX() + Y*GetWidth() + GetRadius() and
		// y' = X*GetY() + Y*GetHeight() + GetAngle(). For example, with GetX and GetHeight at 1,
		// GetWidth and GetY at 0, GetRadius at 5 and GetAngle at 3, (2, 4) becomes (7, 7).
		return new Vector2((vector.X * matrix.GetX()) + (vector.Y * matrix.GetWidth()) + matrix.GetRadius(), (vector.X * matrix.GetY()) + (vector.Y * matrix.GetHeight()) + matrix.GetAngle());
	}

	public override int GetHashCode()
	{
		float num = X;
		// Uses the exact float values; X's hash is multiplied by 397 before the XOR with Y's, so
		// swapped components usually hash differently.
		int num2 = num.GetHashCode() * 397;
		num = Y;
		return num2 ^ num.GetHashCode();
	}

	public bool Equals(Vector2 other)
	{
		// Each component must differ by less than 0.0001, so (1, 2) equals (1.00005, 2) but not
		// (1.0002, 2).
		return Math.Abs(X - other.X) < 0.0001f && Math.Abs(Y - other.Y) < 0.0001f;
	}

	public override bool Equals(object obj)
	{
		if (obj is Vector2)
		{
			return Equals((Vector2)obj);
		}

		return false;
	}

	public override string ToString()
	{
		return Format(CultureInfo.CurrentCulture);
	}

	public string Format(IFormatProvider provider)
	{
		StringBuilder stringBuilder = StringBuilderPool.Rent();
		// The culture's group separator plus a space splits the components, so the invariant
		// culture gives "<1, 2>".
		string numberGroupSeparator = NumberFormatInfo.GetInstance(provider).NumberGroupSeparator;
		stringBuilder.Append('<');
		stringBuilder.Append(X.ToString(provider));
		stringBuilder.Append(numberGroupSeparator);
		stringBuilder.Append(' ');
		stringBuilder.Append(Y.ToString(provider));
		stringBuilder.Append('>');
		string result = stringBuilder.ToString();
		// The builder goes back to the pool only after ToString has copied its content.
		StringBuilderPool.Return(stringBuilder);
		return result;
	}
}
