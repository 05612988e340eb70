/*
 * Geometry contract with a local transform, its inverse and a world transform. It exposes plain,
 * stroke and render bounds, each of which can also be computed under a caller-supplied matrix. It
 * also handles fill, visibility, point hit tests and rectangle intersection.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGeometry {
    RectangleF GetBounds();
    RectangleF GetTransformedBounds(Matrix matrix);
    RectangleF GetStrokeBounds();
    RectangleF GetTransformedStrokeBounds(Matrix matrix);
    void SetTransform(Matrix p);
    Matrix GetTransform();
    Matrix GetInverseTransform();
    Matrix GetWorldTransform();
    RectangleF GetRenderBounds();
    RectangleF GetTransformedRenderBounds(Matrix matrix);
    void SetVisible(bool value);
    bool IsVisible();
    void SetFill(gqq value);
    gqq GetFill();
    bool Contains(PointF p);
    bool Intersects(RectangleF rect);
}
