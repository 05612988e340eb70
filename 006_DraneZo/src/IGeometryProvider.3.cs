/// <summary>
/// Closed-shape flag plus a start point and an end point, each computed for a glyph at a double
/// offset.
/// </summary>
internal interface IGeometryProvider
{
    bool IsClosed();
    GeometryPoint GetStartPoint(Glyph glyph, double offset);
    GeometryPoint GetEndPoint(Glyph glyph, double offset);
}
