/*
 * Represents the border-collapse keyword as a struct around one byte tag, with five predefined
 * instances. Equality, hashing and the == and != operators all compare only that byte.
 * TryFromKeyword turns text into a value, but only "separate" and "collapse" are recognised;
 * "inherit", "initial", null and any other string yield null.
 */
using System;

internal struct BorderCollapseValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<BorderCollapseValue>
{
	public const string Name = "border-collapse";

	/// <summary>
	/// The only state, so two instances are equal exactly when their tags match: 0 for Separate up
	/// to 4 for Preserve.
	/// </summary>
	private readonly byte kind;

	private BorderCollapseValue(byte kind)
	{
		this.kind = kind;
	}

	public static readonly BorderCollapseValue Separate = new BorderCollapseValue(0);

	public static readonly BorderCollapseValue Collapse = new BorderCollapseValue(1);

	public static readonly BorderCollapseValue Inherit = new BorderCollapseValue(2);

	public static readonly BorderCollapseValue Initial = new BorderCollapseValue(3);

	public static readonly BorderCollapseValue Preserve = new BorderCollapseValue(4);

	public bool Equals(BorderCollapseValue other)
	{
		return kind == other.kind;
	}

	public override bool Equals(object obj)
	{
		if (Guard.IsNull(obj))
		{
			return false;
		}
		if (obj is BorderCollapseValue)
		{
			return Equals((BorderCollapseValue)obj);
		}
		return false;
	}

	public override int GetHashCode()
	{
		return kind.GetHashCode();
	}

	public static bool operator ==(BorderCollapseValue left, BorderCollapseValue right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(BorderCollapseValue left, BorderCollapseValue right)
	{
		return !left.Equals(right);
	}

	/// <summary>
	/// Matching ignores case, so "COLLAPSE" returns Collapse, while "collapse " with a trailing
	/// space fails both comparisons and returns null.
	/// </summary>
	public static BorderCollapseValue? TryFromKeyword(string value)
	{
		if (string.Equals("separate", value, StringComparison.OrdinalIgnoreCase))
		{
			return Separate;
		}
		if (string.Equals("collapse", value, StringComparison.OrdinalIgnoreCase))
		{
			return Collapse;
		}
		return null;
	}
}
