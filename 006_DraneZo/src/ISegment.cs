/*
 * Declares a path segment's settings, start and end points, bounds, start and end tangents, and
 * float length.
 */
using DraneZo;

internal interface ISegment
{
    ile GetSettings();
    ITypedResource GetStartPoint();
    ITypedResource GetEndPoint();
    lej GetBounds();
    zag GetStartTangent();
    zag GetEndTangent();
    float GetLength();
}
