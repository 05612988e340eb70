/*
 * Path builder with move, line, two-point curve and cubic Bezier segments. It can also start and
 * close figures and test whether it contains a GraphicsPath.
 */
using System;
using System.Drawing.Drawing2D;

internal interface IPathBuilder4 {
    void MoveTo(Double x, Double y);
    void LineTo(Double x, Double y);
    void CurveTo(Double x1, Double y1, Double x2, Double y2);
    void BezierTo(Double x1, Double y1, Double x2, Double y2, Double x3, Double y3);
    void CloseFigure();
    void StartFigure();
    bool Contains(GraphicsPath path);
}
