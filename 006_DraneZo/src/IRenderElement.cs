/*
 * Render element contract built on System.Drawing. It has bounds, clip bounds and visible bounds,
 * each plain or under a given Matrix, a settable transform with inverse and identity matrices,
 * visibility, a brush, and point containment and rectangle intersection tests.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

interface IRenderElement
{
    RectangleF Bounds();
    RectangleF Bounds(Matrix p0);
    RectangleF ClipBounds();
    RectangleF ClipBounds(Matrix p0);
    void Transform(Matrix p0);
    Matrix Transform();
    Matrix InverseTransform();
    Matrix Identity();
    RectangleF VisibleBounds();
    RectangleF VisibleBounds(Matrix p0);
    void Visible(bool p0);
    bool Visible();
    void Brush(iyt p0);
    iyt Brush();
    bool Contains(PointF p0);
    bool Intersects(RectangleF p0);
}
