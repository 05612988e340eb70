/*
 * Value type pairing an optional bounding box with an anchor value. Both are read from a CSS style
 * declaration and resolved against a chart series. hasBox records whether a box was given, either
 * by the style or through SetBox. Equality and hashing use only the box and the anchor, never
 * hasBox.
 */
using System;

internal struct ShapeBounds : System.IEquatable<ShapeBounds>
{
	private BoundsRect box;
	private ComparableValue anchor;
	private bool hasBox;

	public ShapeBounds(ChartSeries series, CssStyleDeclaration style)
	{
		CssValue value = style.GetValue((ValueKind3)75);
		hasBox = false;
		box = default(BoundsRect);
		// When slot 75 holds the emyp default, there is no box: box stays default and hasBox stays
		// false.
		if (value != Registry6.Defaults.emyp)
		{
			ComplexValue complex = (ComplexValue)value;
			box = new BoundsRect(ComparableValue.bclr(complex.eimv(), series), ComparableValue.bclr(complex.eimx(), series), ComparableValue.bclr(complex.eimz(), series), ComparableValue.bclr(complex.einb(), series));
			hasBox = true;
		}
		anchor = ComparableValue.bclr(style.GetValue((ValueKind3)337), series);
	}

	internal BoundsRect GetBox()
	{
		return box;
	}

	internal void SetBox(BoundsRect value)
	{
		box = value;
		hasBox = true;
	}

	internal ComparableValue GetAnchor()
	{
		return anchor;
	}

	internal void SetAnchor(ComparableValue value)
	{
		anchor = value;
	}

	internal bool HasBox()
	{
		return hasBox;
	}

	public override int GetHashCode()
	{
		// Two bounds that differ only in hasBox compare equal and hash alike.
		return (391 + box.GetHashCode()) * 23 + anchor.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (obj is ShapeBounds)
		{
			return Equals((ShapeBounds)obj);
		}
		return false;
	}

	public bool Equals(ShapeBounds other)
	{
		if (object.Equals(box, other.box))
		{
			return anchor == other.anchor;
		}
		return false;
	}
}
