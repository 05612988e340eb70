/*
 * Geometry contract for a shape: plain, transformed, clip and padded bounds, its own transform
 * matrices, visibility, fill, and point and rectangle hit tests. The transformed variants take a
 * GDI+ Matrix, so their results depend on the matrix the caller passes in.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IBoundsProvider
{
    RectangleF GetBounds();

    RectangleF GetTransformedBounds(Matrix matrix);

    RectangleF GetClipBounds();

    RectangleF GetTransformedClipBounds(Matrix matrix);

    void Transform(Matrix matrix);

    Matrix GetMatrix();

    Matrix GetInverseMatrix();

    Matrix GetIdentityMatrix();

    RectangleF GetPaddedBounds();

    RectangleF GetPaddedTransformedBounds(Matrix matrix);

    void SetVisible(bool visible);

    bool IsVisible();

    void SetFill(xtd fill);

    xtd GetFill();

    bool ContainsPoint(PointF point);

    bool ContainsRect(RectangleF rect);
}
