/*
 * Builds a path from double coordinates: move, line, a two-point curve, a three-point cubic curve,
 * figure start and close, and appending an existing GraphicsPath with a bool result.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal interface IPathBuilder5
{
    void MoveTo(double x, double y);

    void LineTo(double x, double y);

    void CurveTo(double x1, double y1, double x2, double y2);

    void CubicCurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

    void CloseFigure();

    void StartFigure();

    bool AddPath(GraphicsPath path);
}
