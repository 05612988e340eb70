/*
 * Orders ShapeElement3 objects by the X of GetBounds2, smallest first. A null or non-shape operand
 * compares as equal, and so does a NaN X, since both comparisons then fail and give 0.
 */
using System.Collections.Generic;

internal sealed class XPositionComparer : IComparer<object>
{
    public int Compare(object x, object y)
    {
        ShapeElement3 first = x as ShapeElement3;
        ShapeElement3 second = y as ShapeElement3;
        if (first == null || second == null)
        {
            return 0;
        }
        if (!(first.GetBounds2().X < second.GetBounds2().X))
        {
            return first.GetBounds2().X > second.GetBounds2().X ? 1 : 0;
        }
        return -1;
    }
}
