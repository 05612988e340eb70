/*
 * Value type grouping shape geometry: several CssValues, an angle, a width, a height and a closed
 * flag, with a copy constructor and field-by-field equality.
 */
using System;

internal struct ShapeBounds : IEquatable<ShapeBounds>
{
	public CssValue center;

	public CssValue extent;

	public float angle;

	public CssValue start;

	public CssValue end;

	public bool closed;

	public CssValue control;

	public float width;

	public float height;

	public CssValue offset;

	public ShapeBounds(ShapeBounds other)
	{
		center = other.center;
		extent = other.extent;
		angle = other.angle;
		start = other.start;
		end = other.end;
		closed = other.closed;
		control = other.control;
		width = other.width;
		height = other.height;
		offset = other.offset;
	}

	public bool Equals(ShapeBounds other)
	{
		// angle is compared with ==, so a NaN angle never equals itself, while width and height
		// use float.Equals, under which NaN equals NaN.
		return center.Equals(other.center)
			&& extent.Equals(other.extent)
			&& angle == other.angle
			&& start.Equals(other.start)
			&& end.Equals(other.end)
			&& closed == other.closed
			&& control.Equals(other.control)
			&& width.Equals(other.width)
			&& height.Equals(other.height)
			&& offset.Equals(other.offset);
	}

	public override int GetHashCode()
	{
		// Each step multiplies the running hash by 397 and XORs in the next field's hash, except
		// that angle is XORed in without a multiply first; in the default unchecked context
		// overflow simply wraps.
		int hash = center.GetHashCode() * 397;
		hash = (hash ^ extent.GetHashCode()) * 397;
		hash ^= angle.GetHashCode();
		hash = hash * 397 ^ start.GetHashCode();
		hash = hash * 397 ^ end.GetHashCode();
		hash = hash * 397 ^ closed.GetHashCode();
		hash = hash * 397 ^ control.GetHashCode();
		hash = hash * 397 ^ width.GetHashCode();
		hash = hash * 397 ^ height.GetHashCode();
		hash = hash * 397 ^ offset.GetHashCode();
		return hash;
	}
}
