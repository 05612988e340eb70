/// <summary>
/// Double-precision path construction: MoveTo and LineTo take one point, QuadTo two and CurveTo
/// three, plus closing, ending a figure, and appending a GraphicsPath with a bool result.
/// </summary>
internal interface IPathBuilder3
{
    void MoveTo(double x, double y);
    void LineTo(double x, double y);
    void QuadTo(double x1, double y1, double x2, double y2);
    void CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);
    void ClosePath();
    void EndFigure();
    bool AppendPath(System.Drawing.Drawing2D.GraphicsPath path);
}
