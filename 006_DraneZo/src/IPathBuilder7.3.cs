/// <summary>
/// Builds paths in double coordinates with move, line, quadratic and cubic segments, close and
/// fill, plus a containment test against a GDI+ GraphicsPath.
/// </summary>
internal interface IPathBuilder7 {
    void MoveTo(double x, double y);
    void LineTo(double x, double y);
    void QuadTo(double x1, double y1, double x2, double y2);
    void CurveToFull(double x1, double y1, double x2, double y2, double x3, double y3);
    void Close();
    void Fill();
    bool Contains(System.Drawing.Drawing2D.GraphicsPath path);
}
