/*
 * A value type that groups four ValuePair2 bounds, a marker, an extent and two OverflowMode
 * settings, and defines equality and hashing over all eight fields.
 */
using System.Collections.Generic;

internal struct ImageSource5 : System.IEquatable<ImageSource5>
{
	public ValuePair2 XStart;

	public ValuePair2 XEnd;

	public ValuePair2 YStart;

	public ValuePair2 YEnd;

	public PathData2 Marker;

	public IMatrix Extent;

	public OverflowMode Anchor;

	public OverflowMode Offset;

	public ImageSource5(ImageSource5 copy)
	{
		XStart = copy.XStart;
		XEnd = copy.XEnd;
		YStart = copy.YStart;
		YEnd = copy.YEnd;
		Anchor = copy.Anchor;
		Offset = copy.Offset;
		Marker = copy.Marker;
		Extent = copy.Extent;
	}

	public bool Equals(ImageSource5 other)
	{
		// The bounds are compared with Matches rather than Equals. Marker goes through
		// object.Equals, so two null markers count as equal.
		if (XStart.Matches(other.XStart) && XEnd.Matches(other.XEnd) && YStart.Matches(other.YStart) && YEnd.Matches(other.YEnd) && Anchor.Equals(other.Anchor) && Offset.Equals(other.Offset) && object.Equals(Marker, other.Marker))
		{
			return EqualityComparer<IMatrix>.Default.Equals(Extent, other.Extent);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Folds each field in by multiplying by 397 and then XOR-ing, and a null Marker or Extent
		// contributes 0.
		return ((((((((XStart.GetHashCode() * 397 ^ XEnd.GetHashCode()) * 397 ^ YStart.GetHashCode()) * 397 ^ YEnd.GetHashCode()) * 397 ^ Anchor.GetHashCode()) * 397 ^ Offset.GetHashCode()) * 397) ^ ((Marker != null) ? Marker.GetHashCode() : 0)) * 397) ^ ((Extent != null) ? Extent.GetHashCode() : 0);
	}
}
