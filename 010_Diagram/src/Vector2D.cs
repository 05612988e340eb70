/*
 * Mutable two-component double vector with a cached flag. Every setter, including the indexer
 * setter, clears the flag, and every operation returns a new vector. Only Perpendicular, Rotate
 * and negation copy the source's flag; all other results start with it false. Each operator has a
 * named static twin with the same body, so a change to one must be made to both.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class Vector2D
{
	public Vector2D(double c)
	{
		this.x = c;
		this.y = c;
		this.cached = false;
	}

	public Vector2D(double x, double y)
	{
		this.x = x;
		this.y = y;
		this.cached = false;
	}

	/// <summary>
	/// Rejects null and any length other than 2; the two components are copied out and the array is
	/// not kept.
	/// </summary>
	public Vector2D(double[] xy)
	{
		if (xy == null)
		{
			throw new ArgumentNullException(string.Empty);
		}
		if (xy.Length != 2)
		{
			throw new ArgumentOutOfRangeException(string.Empty, xy.Length, StringTable.GetString2(-231450779));
		}
		this.x = xy[0];
		this.y = xy[1];
		this.cached = false;
	}

	public static Vector2D Zero()
	{
		return new Vector2D(0.0, 0.0);
	}

	public static Vector2D NaN()
	{
		return new Vector2D(double.NaN, double.NaN);
	}

	public double GetX()
	{
		return this.x;
	}

	public void SetX(double x)
	{
		this.cached = false;
		this.x = x;
	}

	public double GetY()
	{
		return this.y;
	}

	public void SetY(double y)
	{
		this.cached = false;
		this.y = y;
	}

	[IndexerName("Component")]
	public double this[int index]
	{
		get
		{
			int i = index;
			if (i == 0)
			{
				return this.x;
			}
			if (i == 1)
			{
				return this.y;
			}
			throw new ArgumentOutOfRangeException(string.Empty);
		}
		set
		{
			// The flag is cleared before the index is checked, so a failed write with index 2
			// still clears it.
			this.cached = false;
			int i = index;
			if (i == 0)
			{
				this.x = value;
				return;
			}
			if (i != 1)
			{
				throw new ArgumentOutOfRangeException(string.Empty);
			}
			this.y = value;
		}
	}

	public bool IsCached()
	{
		return this.cached;
	}

	public static bool IsNaN(Vector2D xy)
	{
		return double.IsNaN(xy.GetX()) || double.IsNaN(xy.GetY());
	}

	public static double Dot(Vector2D v1, Vector2D v2)
	{
		return v1.GetX() * v2.GetX() + v1.GetY() * v2.GetY();
	}

	public static double Cross(Vector2D v1, Vector2D v2)
	{
		// Z component of the 3D cross product: (1,0) and (0,1) give 1, and swapped they give −1;
		// zero means the vectors are parallel.
		return v1.GetX() * v2.GetY() - v1.GetY() * v2.GetX();
	}

	public static Vector2D Perpendicular(Vector2D xy)
	{
		// (x,y) becomes (−y,x), so (1,0) turns into (0,1).
		return new Vector2D(-xy.GetY(), xy.GetX())
		{
			cached = xy.IsCached()
		};
	}

	/// <summary>
	/// angle is in radians, as Math.Sin and Math.Cos take it; rotating (1,0) by π/2 gives about
	/// (0,1).
	/// </summary>
	public static Vector2D Rotate(Vector2D xy, double angle)
	{
		double sin = Math.Sin(angle);
		double cos = Math.Cos(angle);
		return new Vector2D(xy.GetX() * cos - xy.GetY() * sin, xy.GetX() * sin + xy.GetY() * cos)
		{
			cached = xy.IsCached()
		};
	}

	public static Vector2D MoveAlong(Vector2D o, double d, double a)
	{
		// Steps d units from o in direction a radians: o=(1,1), d=2 and a=0 give (3,1).
		return o + new Vector2D(Math.Cos(a), Math.Sin(a)) * d;
	}

	public static double DistanceSquared(Vector2D xy1, Vector2D xy2)
	{
		return (xy1.GetX() - xy2.GetX()) * (xy1.GetX() - xy2.GetX()) + (xy1.GetY() - xy2.GetY()) * (xy1.GetY() - xy2.GetY());
	}

	public static double Distance(Vector2D xy1, Vector2D xy2)
	{
		return Math.Sqrt(Vector2D.DistanceSquared(xy1, xy2));
	}

	public static Vector2D Round(Vector2D value, int decimals)
	{
		// Math.Round without a mode rounds midpoints to even, so 2.5 with 0 decimals gives 2.
		return new Vector2D(Math.Round(value.GetX(), decimals), Math.Round(value.GetY(), decimals));
	}

	public static bool operator ==(Vector2D a, Vector2D b)
	{
		// The class does not override Equals, so object.Equals compares references: two separate
		// vectors with the same components are unequal, and two nulls are equal.
		return object.Equals(a, b);
	}

	public static bool operator !=(Vector2D a, Vector2D b)
	{
		return !object.Equals(a, b);
	}

	public static Vector2D operator +(Vector2D a, Vector2D b)
	{
		return new Vector2D(a.GetX() + b.GetX(), a.GetY() + b.GetY());
	}

	public static Vector2D Add(Vector2D a, Vector2D b)
	{
		return new Vector2D(a.GetX() + b.GetX(), a.GetY() + b.GetY());
	}

	public static Vector2D operator -(Vector2D a, Vector2D b)
	{
		return new Vector2D(a.GetX() - b.GetX(), a.GetY() - b.GetY());
	}

	public static Vector2D Subtract(Vector2D a, Vector2D b)
	{
		return new Vector2D(a.GetX() - b.GetX(), a.GetY() - b.GetY());
	}

	public static Vector2D operator -(Vector2D xy)
	{
		return new Vector2D(-xy.GetX(), -xy.GetY())
		{
			cached = xy.IsCached()
		};
	}

	public static Vector2D Negate(Vector2D xy)
	{
		return new Vector2D(-xy.GetX(), -xy.GetY())
		{
			cached = xy.IsCached()
		};
	}

	public static Vector2D operator *(Vector2D v, double s)
	{
		return new Vector2D(v.GetX() * s, v.GetY() * s);
	}

	public static Vector2D ScaleBy(Vector2D v, double s)
	{
		return new Vector2D(v.GetX() * s, v.GetY() * s);
	}

	public static Vector2D operator *(double s, Vector2D v)
	{
		return new Vector2D(v.GetX() * s, v.GetY() * s);
	}

	public static Vector2D ScaleBy(double s, Vector2D v)
	{
		return new Vector2D(v.GetX() * s, v.GetY() * s);
	}

	/// <summary>
	/// Component-wise product, not a dot product; Dot computes that.
	/// </summary>
	public static Vector2D operator *(Vector2D a, Vector2D b)
	{
		return new Vector2D(a.GetX() * b.GetX(), a.GetY() * b.GetY());
	}

	public static Vector2D MultiplyComponents(Vector2D a, Vector2D b)
	{
		return new Vector2D(a.GetX() * b.GetX(), a.GetY() * b.GetY());
	}

	public static Vector2D operator /(Vector2D v, double s)
	{
		// Divides by multiplying by 1/s: (3,4)/2 gives (1.5,2), and s=0 gives infinite components,
		// or NaN for a zero component.
		double inverse = 1.0 / s;
		return new Vector2D(v.GetX() * inverse, v.GetY() * inverse);
	}

	public static Vector2D DivideByScalar(Vector2D v, double s)
	{
		double inverse = 1.0 / s;
		return new Vector2D(v.GetX() * inverse, v.GetY() * inverse);
	}

	public static Vector2D operator /(Vector2D a, Vector2D b)
	{
		// Component-wise; a zero divisor component gives infinity or NaN under IEEE rules.
		return new Vector2D(a.GetX() / b.GetX(), a.GetY() / b.GetY());
	}

	public static Vector2D DivideComponents(Vector2D a, Vector2D b)
	{
		return new Vector2D(a.GetX() / b.GetX(), a.GetY() / b.GetY());
	}

	private double x;

	private double y;

	private bool cached;
}
