/// <summary>
/// Fluent path builder in which every method returns IPathBuilder5, so calls chain, for example
/// MoveTo(0).LineTo(10); it sets stroke and fill colors and styles and adds curves with a radius,
/// quadratic segments and arcs, while LineTo and MoveTo each take a single double.
/// </summary>
internal interface IPathBuilder5 : IPathBuilderBase
{
    IPathBuilder5 SetStrokeColor(IPixelBuffer color);

    IPathBuilder5 SetFillColor(IPixelBuffer color);

    IPathBuilder5 SetStrokeStyle(IChildProvider style);

    IPathBuilder5 SetFillStyle(IChildProvider style);

    IPathBuilder5 CurveTo(double x, double y, double radius);

    IPathBuilder5 CurveToRelative(double x, double y, double radius);

    IPathBuilder5 LineTo(double value);

    IPathBuilder5 MoveTo(double value);

    IPathBuilder5 QuadTo(double x1, double y1, double x2, double y2);

    IPathBuilder5 ArcTo(double x1, double y1, double x2, double y2);
}
