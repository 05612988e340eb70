/*
 * Turns a line's two ending names into open-arrow head segments. The first ending belongs to the
 * start point and the second to the end point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DraneZo.Annotations;

internal sealed class LineArrowBuilder
{
    private readonly IMutableNodeList endings;
    private readonly PointF start;
    private readonly PointF end;

    public LineArrowBuilder(IMutableNodeList endings, PointF start, PointF end)
    {
        // The list must be non-null and hold exactly two entries, one per line end.
        if (endings == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1581206305));
        }

        if (endings.GetCount() != 2)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581206330));
        }

        this.endings = endings;
        this.start = start;
        this.end = end;
    }

    public IList<IContentWriter2> BuildArrows()
    {
        var result = new List<IContentWriter2>();
        // Each name is matched through LineEndingConverter. Any ending other than OpenArrow adds
        // nothing, so the result can be empty or hold the segments of two arrowheads.
        var ending1 = LineEndingConverter.FromName(endings[0].ToString());
        if (ending1 == LineEnding.OpenArrow)
        {
            var arrowHead = new ArrowHead(start, end);
            result.AddRange(arrowHead.BuildSegments());
        }

        var ending2 = LineEndingConverter.FromName(endings[1].ToString());
        if (ending2 == LineEnding.OpenArrow)
        {
            // Points are swapped so the second head is built from the end point back toward the
            // start.
            var arrowHead = new ArrowHead(end, start);
            result.AddRange(arrowHead.BuildSegments());
        }

        return result;
    }
}
