/// <summary>
/// Read-only graphics state: font, anchor, opacity, line width, miter limit, dash offset, scale and
/// skew on both axes, and an int of flags.
/// </summary>
internal interface IGraphicsState4
{
    vqr GetFont();
    XfaEnumParser.AnchorPosition GetAnchor();
    float GetOpacity();
    float GetLineWidth();
    float GetMiterLimit();
    float GetDashOffset();
    float GetScaleX();
    float GetScaleY();
    float GetSkewX();
    float GetSkewY();
    int GetFlags();
}
