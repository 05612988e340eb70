/// <summary>
/// Declares path construction from PointF values: move, line, one-control and two-control curve
/// segments, and close.
/// </summary>
internal interface IPathBuilder3 {
    void Close();

    void MoveTo(System.Drawing.PointF point);

    void LineTo(System.Drawing.PointF point);

    void QuadTo(System.Drawing.PointF control, System.Drawing.PointF end);

    void CurveTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);
}
