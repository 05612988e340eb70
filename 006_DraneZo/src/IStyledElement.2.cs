/// <summary>
/// Reports an element's style canvas, origin, size, glyph, fill and stroke colors, and a float
/// opacity.
/// </summary>
internal interface IStyledElement
{
    //
    // Instance methods
    //
    Canvas GetStyle();

    IResolvedType GetOrigin();

    IResolvedType GetSize();

    GlyphResult GetGlyph();

    PointCoordinate GetFillColor();

    PointCoordinate GetStrokeColor();

    float GetOpacity();
}
