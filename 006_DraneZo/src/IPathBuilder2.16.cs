/// <summary>
/// Chainable path builder in which every method returns an IPathBuilder2, so calls compose. Drawing
/// steps take doubles: two for MoveTo and LineTo, four for CurveTo, QuadTo and ArcTo, and six for
/// CubicTo. The remaining operations, from Reverse to Transpose, take no arguments. It extends
/// IPathBuilderBase, whose GetPath returns this type, so the other builders can reach it there.
/// </summary>
interface IPathBuilder2 : IPathBuilderBase
{
    IPathBuilder2 CurveTo(global::System.Double p0, global::System.Double p1, global::System.Double p2, global::System.Double p3);
    IPathBuilder2 LineTo(global::System.Double p0, global::System.Double p1);
    IPathBuilder2 MoveTo(global::System.Double p0, global::System.Double p1);
    IPathBuilder2 CubicTo(global::System.Double p0, global::System.Double p1, global::System.Double p2, global::System.Double p3, global::System.Double p4, global::System.Double p5);
    IPathBuilder2 QuadTo(global::System.Double p0, global::System.Double p1, global::System.Double p2, global::System.Double p3);
    IPathBuilder2 ArcTo(global::System.Double p0, global::System.Double p1, global::System.Double p2, global::System.Double p3);
    IPathBuilder2 Reverse();
    IPathBuilder2 Invert();
    IPathBuilder2 Flatten();
    IPathBuilder2 Simplify();
    IPathBuilder2 Normalize();
    IPathBuilder2 Trim();
    IPathBuilder2 Round();
    IPathBuilder2 Clip();
    IPathBuilder2 ClosePath();
    IPathBuilder2 Freeze();
    IPathBuilder2 Copy();
    IPathBuilder2 Transpose();
}
