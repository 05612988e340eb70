/*
 * Transforms one stream into another, or into a returned Stream, with options.
 */
using System.IO;

internal interface IStreamTransform
{
    NullMarker GetOptions();
    void Transform(Stream p0, Stream p1, int p2, object[] p3);
    Stream TransformToStream(Stream p0, int p1, object[] p2);
    bool CanTransform();
}
