/*
 * Holds four cell boxes, one per side, and treats them as a value. Equality and hashing use all
 * four sides, ToString formats them in top, right, bottom, left order, and ToRectangle turns their
 * offsets into a rectangle.
 */
using System.Drawing;

internal sealed class EdgeBox
{
    private CellBox top;

    private CellBox right;

    private CellBox bottom;

    private CellBox left;

    public EdgeBox(CellBox topBox, CellBox rightBox, CellBox bottomBox, CellBox leftBox)
    {
        top = topBox;
        right = rightBox;
        bottom = bottomBox;
        left = leftBox;
    }

    private CellBox GetTop()
    {
        return top;
    }

    private CellBox GetRight()
    {
        return right;
    }

    private CellBox GetBottom()
    {
        return bottom;
    }

    private CellBox GetLeft()
    {
        return left;
    }

    public override string ToString()
    {
        return string.Format(StringTable5.Lookup(-843584292), (object)GetTop(), (object)GetRight(), (object)GetBottom(), (object)GetLeft());
    }

    public override bool Equals(object obj)
    {
        // Any object that is not an EdgeBox, null included, is unequal.
        EdgeBox other = obj as EdgeBox;
        if ((object)other == null)
        {
            return false;
        }

        if (object.ReferenceEquals(this, obj))
        {
            return true;
        }

        // Two boxes are equal when all four sides match.
        return object.Equals(top, other.top) && object.Equals(right, other.right) && object.Equals(bottom, other.bottom) && object.Equals(left, other.left);
    }

    public override int GetHashCode()
    {
        // Combines the four side hashes by multiplying by 37 at each step from a seed of 17,
        // covering the same sides that Equals compares, so equal boxes hash alike.
        int hash = 17;
        hash = 37 * hash + top.GetHashCode();
        hash = 37 * hash + right.GetHashCode();
        hash = 37 * hash + bottom.GetHashCode();
        return 37 * hash + left.GetHashCode();
    }

    public RectangleF ToRectangle()
    {
        // FromLTRB takes left, top, right and bottom, so each side's offset becomes the matching
        // edge; a left of 10 and a right of 30 give a width of 20.
        return RectangleF.FromLTRB(((INumericValue2)left).Offset(), ((INumericValue2)top).Offset(), (float)((INumericValue2)right).Offset(), (float)((INumericValue2)bottom).Offset());
    }
}
