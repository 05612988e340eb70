/*
 * Sorts page summaries descending: higher PageIndex first, then by the first rectangle's Y when
 * the two Ys differ by 0.1 or more, otherwise by its X. Both summaries need at least one
 * rectangle.
 */
using System;
using System.Collections.Generic;

internal sealed class RowOrderComparer : IComparer<PageSummary>
{
    public int Compare(PageSummary first, PageSummary second)
    {
        if (first.PageIndex != second.PageIndex) return first.PageIndex > second.PageIndex ? -1 : 1;
        var current = first.Rectangles[0];
        if (!(Math.Abs(current.Y - second.Rectangles[0].Y) < 0.1f))
            return this.Compare(first.Rectangles[0].Y, second.Rectangles[0].Y);
        return this.Compare(first.Rectangles[0].X, second.Rectangles[0].X);
    }

    private int Compare(float first, float second)
    {
        // Equal values return 0. Larger values sort first.
        if (first > second) return -1;
        if (first < second) return 1;
        return 0;
    }
}
