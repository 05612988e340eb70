/*
 * Holds four BlockValue edges in top, right, bottom, left order, compares and hashes them edge by
 * edge, and turns them into a RectangleF by reading each edge's slot value.
 */
using System.Drawing;

internal sealed class ColorBoundsBox
{
	private BlockValue top;

	private BlockValue right;

	private BlockValue bottom;

	private BlockValue left;

	public ColorBoundsBox(BlockValue top, BlockValue right, BlockValue bottom, BlockValue left)
	{
		this.top = top;
		this.right = right;
		this.bottom = bottom;
		this.left = left;
	}

	private BlockValue GetTop()
	{
		return this.top;
	}

	private BlockValue GetRight()
	{
		return this.right;
	}

	private BlockValue GetBottom()
	{
		return this.bottom;
	}

	private BlockValue GetLeft()
	{
		return this.left;
	}

	public override string ToString()
	{
		// The edges fill the format arguments in top, right, bottom, left order.
		return string.Format(StringDecoder2.GetString(1579529949), GetTop(), GetRight(), GetBottom(), GetLeft());
	}

	public override bool Equals(object other)
	{
		ColorBoundsBox box = default(ColorBoundsBox);
		// Null or any other type leaves box null, which yields false below.
		if (other is ColorBoundsBox candidate)
		{
			box = candidate;
		}
		if ((object)box == null)
		{
			return false;
		}
		// No equality operator is declared here, so this is an instance check that skips the edge
		// comparison.
		if (this == box)
		{
			return true;
		}
		// Two boxes count as equal when all four edges match.
		return object.Equals(top, box.top) && object.Equals(right, box.right) && object.Equals(bottom, box.bottom) && object.Equals(left, box.left);
	}

	public override int GetHashCode()
	{
		// Standard 17/37 hash combine over the four edges in top, right, bottom, left order;
		// changing the order changes every hash.
		int hash = 17;
		hash = 37 * hash + top.GetHashCode();
		hash = 37 * hash + right.GetHashCode();
		hash = 37 * hash + bottom.GetHashCode();
		return 37 * hash + left.GetHashCode();
	}

	public RectangleF ToRectangle()
	{
		// FromLTRB expects left, top, right, bottom, so the stored order is rearranged; each edge
		// must implement ITimingValues or the cast throws InvalidCastException.
		return RectangleF.FromLTRB(((ITimingValues)left).GetSlot(), ((ITimingValues)top).GetSlot(), ((ITimingValues)right).GetSlot(), ((ITimingValues)bottom).GetSlot());
	}
}
