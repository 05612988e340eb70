/*
 * Declares how an element reports bounds, plain or raw, optionally mapped through a Matrix. It
 * keeps a transform with inverse and local forms, and tracks clipping as both a flag and a
 * separate clip value. It also offers point and rectangle hit tests.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IBoundsProvider
{
    RectangleF GetBounds();

    RectangleF GetTransformedBounds(Matrix matrix);

    RectangleF GetRawBounds();

    RectangleF GetRawTransformedBounds(Matrix matrix);

    void SetTransform(Matrix matrix);

    Matrix GetTransform();

    Matrix GetInverseTransform();

    Matrix GetLocalTransform();

    RectangleF GetPadding();

    RectangleF GetPaddedBounds(Matrix matrix);

    void SetClipped(bool clipped);

    bool IsClipped();

    void SetClip(uin clip);

    uin GetClip();

    bool ContainsPoint(PointF point);

    bool IntersectsRectangle(RectangleF rectangle);
}
