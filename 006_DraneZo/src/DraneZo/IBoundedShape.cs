/*
 * Contract for a shape that reports its plain, clip and visible bounds, each also under a supplied
 * System.Drawing matrix. The shape owns its own transform, with inverse and copy accessors, a
 * visibility flag and an optional clipper. Hit tests are offered for a point and for a rectangle.
 */
using System.Drawing;

#pragma warning disable 1591

namespace DraneZo;

internal interface IBoundedShape
{
    RectangleF GetBounds();

    RectangleF GetBoundsTransformed(System.Drawing.Drawing2D.Matrix matrix);

    RectangleF GetClipBounds();

    RectangleF GetClipBoundsTransformed(System.Drawing.Drawing2D.Matrix matrix);

    void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix);

    System.Drawing.Drawing2D.Matrix GetTransform();

    System.Drawing.Drawing2D.Matrix GetInverseTransform();


    System.Drawing.Drawing2D.Matrix GetTransformCopy();

    RectangleF GetVisibleBounds();

    RectangleF GetVisibleBoundsTransformed(System.Drawing.Drawing2D.Matrix matrix);

    void SetVisible(bool visible);

    bool IsVisible();

    void SetClipper(IClipShape clipper);

    IClipShape GetClipper();

    bool ContainsPoint(System.Drawing.PointF point);


    bool ContainsRect(RectangleF rect);
}
