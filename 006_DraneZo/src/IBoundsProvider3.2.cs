/*
 * Bounds contract for a drawable: local, clip and origin bounds, and transformed, device and
 * visible bounds under a given Matrix. It also covers its own, inverse and parent transforms, a
 * cache flag, an exj manager, and point and rectangle hit tests.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

#pragma warning disable
internal interface IBoundsProvider3
{
    RectangleF GetLocalBounds();
    RectangleF GetTransformedBounds(Matrix matrix);
    RectangleF GetClipBounds();
    RectangleF GetDeviceBounds(Matrix matrix);
    void SetTransform(Matrix matrix);
    Matrix GetTransform();
    Matrix GetInverseTransform();
    Matrix GetParentTransform();
    RectangleF GetOriginBounds();
    RectangleF GetVisibleBounds(Matrix matrix);
    void SetCached(bool value);
    bool IsCached();
    void SetManager(exj manager);
    exj GetManager();
    bool Contains(PointF point);
    bool Intersects(RectangleF rect);
}
