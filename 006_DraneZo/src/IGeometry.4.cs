/*
 * Declares plain, stroke and clip bounds queries, each with a Matrix-taking variant, along with
 * transform access, visibility, paint and point or rectangle hit tests.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGeometry
{
    RectangleF GetBounds();

    RectangleF GetBoundsTransformed(Matrix p0);

    RectangleF GetStrokeBounds();

    RectangleF GetStrokeBoundsTransformed(Matrix p0);

    void ApplyTransform(Matrix p0);

    Matrix GetTransform();

    Matrix GetClipTransform();

    Matrix GetTransformCopy();

    RectangleF GetClipBounds();

    RectangleF GetClipBoundsTransformed(Matrix p0);

    void SetVisible(bool p0);

    bool IsVisible();

    void SetPaint(fua p0);

    fua GetPaint();

    bool ContainsPoint(PointF p0);

    bool IntersectsRect(RectangleF p0);
}
