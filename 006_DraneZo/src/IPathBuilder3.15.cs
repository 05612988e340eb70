/// <summary>
/// Fluent path builder. Every method returns IPathBuilder3, so calls can be chained, for example
/// MoveTo(0, 0).LineTo(10, 0).ClosePath(). Drawing commands take coordinates, while the transform
/// and cleanup steps, such as Scale, Rotate, Simplify and Normalize, take no arguments.
/// </summary>
internal interface IPathBuilder3 : IDocumentFactory
{
    IPathBuilder3 CurveTo(double x1, double y1, double x2, double y2);

    IPathBuilder3 LineTo(double x, double y);

    IPathBuilder3 MoveTo(double x, double y);

    IPathBuilder3 BezierTo(double x1, double y1, double x2, double y2, double x3, double y3);

    IPathBuilder3 QuadTo(double x1, double y1, double x2, double y2);

    IPathBuilder3 ArcTo(double x1, double y1, double x2, double y2);

    IPathBuilder3 ClosePath();

    IPathBuilder3 Reset();

    IPathBuilder3 Begin();

    IPathBuilder3 End();

    IPathBuilder3 Flatten();

    IPathBuilder3 Simplify();

    IPathBuilder3 Scale();

    IPathBuilder3 Rotate();

    IPathBuilder3 Translate();

    IPathBuilder3 Skew();

    IPathBuilder3 Reverse();

    IPathBuilder3 Normalize();
}
