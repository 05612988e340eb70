/*
 * Index-based access to graphics paths and their outlines, bounds, points, transforms, clip paths
 * and closed flags. It adds whole-path helpers for a flattened path, an arc, control bounds and
 * bounds for a LayoutBox.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

interface IPathProvider
{
    GraphicsPath GetPath(int index);
    GraphicsPath GetOutline(int index);
    RectangleF GetBounds(int index);
    IUnitValue2 GetOwner();
    int GetCount(int index);
    /// <summary>
    /// Takes a caller-supplied buffer along with an index and a count, and returns an int array.
    /// </summary>
    int[] GetIndices(int index, int count, int[] buffer);
    PointF GetPoint(int index);
    float[] GetValues(int index, int count, float[] buffer);
    Matrix GetTransform(int index);
    GraphicsPath GetClipPath(int index);
    RectangleF GetClipBounds();
    void SetPoint(int index, PointF point);
    void SetTransform(int index, Matrix transform);
    void SetClosed(int index, bool closed);
    bool IsClosed(int index);
    int GetSegmentCount();
    GraphicsPath GetFlattenedPath();
    GraphicsPath CreateArc(float startAngle, float sweepAngle);
    RectangleF GetControlBounds();
    RectangleF GetBoundsFor(LayoutBox box);
}
