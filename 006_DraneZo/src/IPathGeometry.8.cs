/*
 * Path geometry contract that evaluates a PathPosition to a point and a PathSegment to a double.
 * It holds an origin and an offset, reports width, height, bounds and a settable closed flag, and
 * builds borders and fill nodes.
 */
using System.Drawing;

internal interface IPathGeometry
{
    PointF Evaluate(PathPosition position);
    double Evaluate(PathSegment segment, bool flag);
    void SetOffset(double x, double y);
    PointF GetOrigin();
    void SetOrigin(PointF origin);
    INumberParser GetBounds();
    [ReturnsNew(true)]
    BorderGeometry GetBorder();
    [ReturnsNew(true)]
    FillBase CreateNode(IRecursiveNode node, PathResult result);
    double GetWidth();
    double GetHeight();
    bool IsClosed();
    void SetClosed(bool closed);
}
