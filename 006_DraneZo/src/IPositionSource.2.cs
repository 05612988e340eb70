/*
 * Position, offset and visibility of an element. It reads a point relative to a kdm reference or a
 * coordinate per fiw axis with an absolute flag, sets coordinates, and paints into a kny context.
 */
using System.Drawing;
internal interface IPositionSource {
    PointF GetPosition(kdm reference);
    double GetPosition(fiw axis, bool absolute);
    void SetPosition(double x, double y);
    PointF GetOffset();
    void SetOffset(PointF offset);
    IDoubleParser GetBox();
    [smb(true)]
    hpq GetRegion();
    [smb(true)]
    PaintResult Paint(IMutableValue value, kny context);
    double GetX();
    double GetY();
    bool IsVisible();
    void SetVisible(bool value);
}
