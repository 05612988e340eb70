/*
 * Index-addressed access to System.Drawing outline data: paths, bounding boxes, point counts,
 * points, matrices and flags for each index, with setters for points, transforms and flags.
 * Whole-outline queries return a combined path, bounds, clip bounds and the path at a coordinate.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

interface IGlyphOutline
{
    GraphicsPath GetOutline(int index);
    GraphicsPath GetPath(int index);
    RectangleF GetBoundingBox(int index);
    IMeasurable GetSettings();
    int GetPointCount(int index);
    /// <summary>
    /// Both this method and ReadValues take a caller-supplied buffer and also return an array.
    /// </summary>
    int[] ReadIndices(int index, int count, int[] buffer);
    PointF GetPoint(int index);
    float[] ReadValues(int index, int count, float[] buffer);
    Matrix GetTransform(int index);
    GraphicsPath GetSubpath(int index);
    RectangleF GetClipBounds();
    void SetPoint(int index, PointF point);
    void SetTransform(int index, Matrix matrix);
    void SetFlag(int index, bool value);
    bool IsFlagged(int index);
    int GetCount();
    GraphicsPath GetCombinedPath();
    GraphicsPath GetPathAt(float x, float y);
    RectangleF GetBounds();
    RectangleF GetBoundsFor(OutlineRegion region);
}
