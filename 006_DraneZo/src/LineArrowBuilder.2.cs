/*
 * Produces drawing operators for open-arrow line endings at either end of a segment. The
 * constructor requires exactly two ending entries: the first applies to the start point, the
 * second to the end point.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;

internal sealed class LineArrowBuilder
{
    private readonly IItemList3 lineEndings;
    private readonly System.Drawing.PointF startPoint;
    private readonly System.Drawing.PointF endPoint;

    public LineArrowBuilder(IItemList3 le, System.Drawing.PointF p1, System.Drawing.PointF p2)
    {
        if (le == null)
        {
            throw new System.ArgumentNullException(StringTable5.Lookup(-844182451));
        }

        if (le.Count != 2)
        {
            throw new ArgumentException(StringTable5.Lookup(-844182446));
        }

        lineEndings = le;
        startPoint = p1;
        endPoint = p2;
    }

    public IList<IOperatorSink> BuildArrows()
    {
        var arrowPoints = new List<IOperatorSink>();

        // Each arrow is built from its tip toward the opposite point, so the end arrow swaps the
        // points. Endings other than an open arrow add nothing, and the returned list may be
        // empty.
        if (LineEndingConverter.FromSymbol(lineEndings[0].ToString()) == LineEnding.OpenArrow)
        {
            var arrow = new OpenArrowShape(startPoint, endPoint);
            arrowPoints.AddRange(arrow.GetOperators());
        }

        if (LineEndingConverter.FromSymbol(lineEndings[1].ToString()) == LineEnding.OpenArrow)
        {
            var arrow = new OpenArrowShape(endPoint, startPoint);
            arrowPoints.AddRange(arrow.GetOperators());
        }

        return arrowPoints;
    }
}
