/*
 * Specializes CssValueBase2 for the margin-right property. It offers shared instances built from
 * byte codes 0 to 3, an Auto instance built from WidthValue.FullPercent, and factories that wrap a
 * Length or a WidthValue. Both Equals overloads and both operators go through
 * CssValueBase2.AreEqual, and the hash multiplies the base hash by 666.
 */
using System;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal sealed class MarginRightValue : CssValueBase2, IEquatable<MarginRightValue>
{
	public const string Name = "margin-right";

	public MarginRightValue()
	{
	}

	MarginRightValue(byte value) : base(value)
	{
	}

	MarginRightValue(WidthValue value) : base(value)
	{
	}

	public static readonly MarginRightValue Unspecified = new MarginRightValue(0);

	public static readonly MarginRightValue Auto = new MarginRightValue(WidthValue.FullPercent);

	public static readonly MarginRightValue Inherit = new MarginRightValue(1);

	public static readonly MarginRightValue Initial = new MarginRightValue(2);

	public static readonly MarginRightValue Unset = new MarginRightValue(3);
	public override string Category()
	{
		return StringResolver.Resolve(-1069136535);
	}

	public bool Equals(MarginRightValue other)
	{
		return CssValueBase2.AreEqual(this, other);
	}

	public override bool Equals(object obj)
	{
		return CssValueBase2.AreEqual(this, obj);
	}

	public override int GetHashCode()
	{
		return 666 * base.GetHashCode();
	}

	public static bool operator ==(MarginRightValue a, MarginRightValue b)
	{
		return CssValueBase2.AreEqual(a, b);
	}

	public static bool operator !=(MarginRightValue a, MarginRightValue b)
	{
		return !CssValueBase2.AreEqual(a, b);
	}

	public static MarginRightValue FromLength(Length length)
	{
		// Converts through WidthValue.FromLength, so any rules there apply here too.
		return new MarginRightValue(WidthValue.FromLength(length));
	}

	public static MarginRightValue FromValue(WidthValue other)
	{
		return new MarginRightValue(other);
	}
}
