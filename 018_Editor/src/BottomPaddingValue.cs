/*
 * Padding-bottom value built on BorderStyleValue. This class adds only the static keyword
 * instances, the length factories and typed equality; storage and the comparison in AreEqualValues
 * stay in the base class.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal sealed class BottomPaddingValue : BorderStyleValue, IEquatable<BottomPaddingValue>
{
	public const string Name = "padding-bottom";

	public BottomPaddingValue()
	{
	}

	private BottomPaddingValue(byte keyword) : base(keyword)
	{
	}

	private BottomPaddingValue(NonNegativeLength length) : base(length)
	{
	}

	/// <summary>
	/// The byte codes 0 to 3 go to the base keyword constructor, and Empty uses code 0.
	/// </summary>
	public static readonly BottomPaddingValue Empty = new BottomPaddingValue(0);

	public static readonly BottomPaddingValue Inherit = new BottomPaddingValue(1);

	public static readonly BottomPaddingValue Initial = new BottomPaddingValue(2);

	public static readonly BottomPaddingValue Unset = new BottomPaddingValue(3);

	public override string NodeKind()
	{
		return StringResolver.Resolve(-1069138828);
	}

	public bool Equals(BottomPaddingValue other)
	{
		return AreEqualValues(this, other);
	}

	public override int GetHashCode()
	{
		// Both equal values share the same base hash, so scaling it by 555 keeps them hashing
		// equal.
		return 555 * base.GetHashCode();
	}

	public static bool operator ==(BottomPaddingValue left, BottomPaddingValue right)
	{
		return AreEqualValues(left, right);
	}

	public static bool operator !=(BottomPaddingValue left, BottomPaddingValue right)
	{
		return !AreEqualValues(left, right);
	}

	/// <summary>
	/// FromLength converts through NonNegativeLength.FromLength first. FromNonNegative passes a
	/// value that is already of that type.
	/// </summary>
	public static BottomPaddingValue FromLength(Length length)
	{
		return new BottomPaddingValue(NonNegativeLength.FromLength(length));
	}

	public static BottomPaddingValue FromNonNegative(NonNegativeLength length)
	{
		return new BottomPaddingValue(length);
	}
}
