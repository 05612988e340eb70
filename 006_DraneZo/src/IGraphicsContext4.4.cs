/*
 * Double-precision path sink: move, line, curves taking four or six doubles, close and stroke,
 * plus AddPath, which returns a bool for a GraphicsPath.
 */
using System.Drawing.Drawing2D;

internal interface IGraphicsContext4
{
    void MoveTo(double arg0, double arg1);

    void LineTo(double arg0, double arg1);

    void AddQuadCurve(double arg0, double arg1, double arg2, double arg3);

    void AddCurve(double arg0, double arg1, double arg2, double arg3, double arg4, double arg5);

    void ClosePath();

    void Stroke();

    bool AddPath(GraphicsPath arg0);
}
