/*
 * Defines ValueMode, a tagged value. Tags 0 to 2 are the predefined Default, Flag and Marker, and
 * tag 3 comes from a private constructor that also stores a CssValue. Equality needs both the tag
 * and the stored value to match, and the hash mixes both.
 */
using System;

internal struct ValueMode : IEquatable<ValueMode>
{
	private readonly byte kind;

	private readonly CssValue dynamic;

	private ValueMode(byte kind)
	{
		this.kind = kind;
		dynamic = default(CssValue);
	}

	private ValueMode(CssValue dynamic)
	{
		// Tag 3 marks the variant that carries a CssValue; the other three keep default(CssValue).
		kind = 3;
		this.dynamic = dynamic;
	}

	public static readonly ValueMode Default = new ValueMode(0);

	public static readonly ValueMode Flag = new ValueMode(1);

	public static readonly ValueMode Marker = new ValueMode(2);

	public bool Equals(ValueMode other)
	{
		if (kind == other.kind)
		{
			return dynamic == other.dynamic;
		}
		return false;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (obj is ValueMode)
		{
			return Equals((ValueMode)obj);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Multiplying the tag by 397 before the XOR keeps different tags with equal values from
		// hashing alike, for example 1*397 and 2*397.
		return kind.GetHashCode() * 397 ^ dynamic.GetHashCode();
	}

	public static bool operator ==(ValueMode left, ValueMode right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(ValueMode left, ValueMode right)
	{
		return !left.Equals(right);
	}
}
