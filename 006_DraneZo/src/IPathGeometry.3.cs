/// <summary>
/// Path geometry with a settable current point, a settable closed flag, width and height, point and
/// length measurement, and an INumberParser for path state. Its bounds and segment-creation members
/// carry the mfw attribute.
/// </summary>
internal interface IPathGeometry
{
    System.Drawing.PointF MeasurePoint(rxn p0);
    double MeasureLength(esx p0, bool p1);
    void MoveTo(double p0, double p1 );
    System.Drawing.PointF GetCurrentPoint();
    void SetCurrentPoint(System.Drawing.PointF p0 );
    INumberParser GetPathState();
    [mfw(true)]
    kjz GetBounds();
    [mfw(true)]
    gbw CreateSegment(ITreeNode4 p0, GraphicsPath2 p1);
    double GetWidth();
    double GetHeight();
    bool IsClosed();
    void SetClosed(bool p0 );
}
