/// <summary>
/// Every method returns IPathBuilder3, so path steps chain. MoveTo and LineTo take IMathOps, while
/// the arc, trim, extend and curve steps take doubles.
/// </summary>
interface IPathBuilder3 : IDocumentBuilder
{
    IPathBuilder3 MoveTo(IMathOps p0);
    IPathBuilder3 LineTo(IMathOps p0);
    IPathBuilder3 AddShape(IResourceContainer p0);
    IPathBuilder3 AddPath(IResourceContainer p0);
    IPathBuilder3 ArcTo(double p0, double p1, double p2);
    IPathBuilder3 Arc(double p0, double p1, double p2);
    IPathBuilder3 Trim(double p0);
    IPathBuilder3 Extend(double p0);
    IPathBuilder3 QuadraticCurveTo(double p0, double p1, double p2, double p3);
    IPathBuilder3 BezierCurveTo(double p0, double p1, double p2, double p3);
}
