/*
 * Splits path geometry into segments, with a second overload that also takes a SizeF.
 */
using System.Drawing;

internal interface IPathMeasurer
    {
        PathSegment[] Measure(PathGeometry geometry);

        PathSegment[] Measure(PathGeometry geometry, SizeF size);
    }
