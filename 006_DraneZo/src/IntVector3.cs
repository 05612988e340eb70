/*
 * Immutable-style triple of integers ordered so that X <= Y <= Z. The checked Create rejects
 * unordered values, while the private constructor skips the check and is used only where the
 * arithmetic keeps the order: adding two ordered triples, shifting all three by one amount, or
 * subtracting after the gap checks. Every operation returns a new instance or this, so a caller
 * never sees its own triple changed. The clamp helpers raise one component and pull the later ones
 * up as needed so the order survives.
 */
using System;
internal sealed class IntVector3
{
	internal int X;

	internal int Y;

	internal int Z;

	public static IntVector3 Zero = Create(0);

	private IntVector3(int x, int y, int z)
	{
		X = x;
		Y = y;
		Z = z;
	}

	internal object CloneValue()
	{
		return MemberwiseClone();
	}

	/// <summary>
	/// Enforces X &lt;= Y &lt;= Z, for example (2,1,5) throws on the first check and (1,3,2) on the
	/// second.
	/// </summary>
	public static IntVector3 Create(int x, int y, int z)
	{
		if (x > y)
		{
			throw new ArgumentException(StringTable5.Lookup(-843824493) + x + StringTable5.Lookup(-843824473) + y + StringTable5.Lookup(-844758521));
		}
		if (z < y)
		{
			throw new ArgumentException(StringTable5.Lookup(-843824457) + z + StringTable5.Lookup(-843824453) + y + StringTable5.Lookup(-844758521));
		}
		return new IntVector3(x, y, z);
	}

	public static IntVector3 Create(int value)
	{
		return new IntVector3(value, value, value);
	}

	public int GetX()
	{
		return X;
	}

	public int GetY()
	{
		return Y;
	}

	public int GetZ()
	{
		return Z;
	}

	public int GetYMinusX()
	{
		return Y - X;
	}

	public int GetZMinusY()
	{
		return Z - Y;
	}

	public IntVector3 Add(IntVector3 other)
	{
		return new IntVector3(X + other.X, Y + other.Y, Z + other.Z);
	}

	public IntVector3 Add(int value)
	{
		return new IntVector3(X + value, Y + value, Z + value);
	}

	/// <summary>
	/// Each gap of this triple must be at least the matching gap of other so the result stays
	/// ordered, for example (1,3,6) minus (0,1,2) passes with gaps 2,3 against 1,1 and gives
	/// (1,2,4).
	/// </summary>
	public IntVector3 Subtract(IntVector3 other)
	{
		CheckNotLess(GetYMinusX(), other.GetYMinusX(), StringTable5.Lookup(-845094110));
		CheckNotLess(GetZMinusY(), other.GetZMinusY(), StringTable5.Lookup(-844991874));
		return new IntVector3(X - other.X, Y - other.Y, Z - other.Z);
	}

	private void CheckNotLess(int actual, int required, string name)
	{
		if (actual < required)
		{
			throw new ArithmeticException(StringTable5.Lookup(-843824309) + name + StringTable5.Lookup(-845040785) + actual + StringTable5.Lookup(-843824365) + required + StringTable5.Lookup(-844758521));
		}
	}

	public IntVector3 Subtract(int value)
	{
		return new IntVector3(X - value, Y - value, Z - value);
	}

	/// <summary>
	/// The single-component shifts go through Create, so a shift that breaks X &lt;= Y &lt;= Z
	/// throws.
	/// </summary>
	public IntVector3 OffsetX(int value)
	{
		return Create(X + value, Y, Z);
	}

	public IntVector3 ReduceX(int value)
	{
		return Create(X - value, Y, Z);
	}

	public IntVector3 OffsetZ(int value)
	{
		return Create(X, Y, Z + value);
	}

	public IntVector3 ReduceZ(int value)
	{
		return Create(X, Y, Z - value);
	}

	/// <summary>
	/// A factor of 1 returns the same instance, and a factor of 0 yields all zeros.
	/// </summary>
	public IntVector3 Scale(int factor)
	{
		if (factor < 0)
		{
			throw new ArgumentException(StringTable5.Lookup(-843824359) + factor);
		}
		if (factor == 1)
		{
			return this;
		}
		return Create(X * factor, Y * factor, Z * factor);
	}

	/// <summary>
	/// Y is not checked because the ordering forces Y to 0 whenever X and Z are both 0.
	/// </summary>
	public bool HasNonZeroComponent()
	{
		if (X == 0)
		{
			return Z != 0;
		}
		return true;
	}

	/// <summary>
	/// Under the ordering, X equal to Z means all three components are equal.
	/// </summary>
	public bool XEqualsZ()
	{
		return X == Z;
	}

	/// <summary>
	/// Returns false only when all three components are equal.
	/// </summary>
	public bool DiffersInAnyPair()
	{
		if (X == Y)
		{
			return Y != Z;
		}
		return true;
	}

	/// <summary>
	/// Component-wise maximum, returning this unchanged when it already dominates other in every
	/// component.
	/// </summary>
	public IntVector3 MaxWith(IntVector3 other)
	{
		int x = other.GetX();
		int y = other.GetY();
		int z = other.GetZ();
		if (X < x || Y < y || Z < z)
		{
			x = Math.Max(x, X);
			y = Math.Max(y, Y);
			z = Math.Max(z, Z);
			return Create(x, y, z);
		}
		return this;
	}

	/// <summary>
	/// Raising X also lifts Y and Z to keep order, for example (1,2,5) raised to 3 gives (3,3,5).
	/// </summary>
	public IntVector3 RaiseToAtLeast(int value)
	{
		if (X < value)
		{
			int y = Math.Max(value, Y);
			int z = Math.Max(y, Z);
			return Create(value, y, z);
		}
		return this;
	}

	/// <summary>
	/// Y follows Z only when it was equal to Z, for example (1,4,4) raised to 6 gives (1,6,6) and
	/// (1,2,4) gives (1,2,6).
	/// </summary>
	public IntVector3 RaiseZToAtLeast(int value)
	{
		if (Z < value)
		{
			int y = ((Z == Y) ? value : Y);
			return Create(X, y, value);
		}
		return this;
	}

	/// <summary>
	/// Z is lifted together with Y when it would fall below the new Y, for example (0,1,2) raised
	/// to 5 gives (0,5,5).
	/// </summary>
	public IntVector3 RaiseYToAtLeast(int value)
	{
		if (Y < value)
		{
			int z = ((Z > value) ? Z : value);
			return Create(X, value, z);
		}
		return this;
	}

	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		if (obj == null || GetType() != obj.GetType())
		{
			return false;
		}
		IntVector3 other = (IntVector3)obj;
		if (Y == other.Y && Z == other.Z)
		{
			return X == other.X;
		}
		return false;
	}

	/// <summary>
	/// Polynomial hash over X, Y and Z with multiplier 31, matching the three fields compared in
	/// Equals.
	/// </summary>
	public override int GetHashCode()
	{
		int hash = X;
		hash = 31 * hash + Y;
		return 31 * hash + Z;
	}

	public override string ToString()
	{
		return StringTable5.Lookup(-843824335) + X + StringTable5.Lookup(-843824182) + Y + StringTable5.Lookup(-843595363) + Z + StringTable5.Lookup(-844753667);
	}
}
