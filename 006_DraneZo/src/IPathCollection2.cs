/*
 * Serves GDI+ paths, outlines, bounds, points, matrices and float values by index. It also has
 * per-index visibility, a version number and bounds for the whole collection.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IPathCollection2
{
    GraphicsPath GetPath(int index);

    GraphicsPath GetPathOutline(int index);

    RectangleF GetBounds(int index);

    IMeasurable GetMeasurable();

    int GetCount(int index);

    /// <summary>
    /// Takes a caller-supplied buffer along with a start index and a count, and returns an int
    /// array.
    /// </summary>
    int[] GetIndices(int index, int count, int[] buffer);

    PointF GetPoint(int index);

    float[] GetValues(int index, int count, float[] buffer);

    Matrix GetMatrix(int index);

    GraphicsPath GetPathCopy(int index);

    RectangleF GetTotalBounds();

    void SetPoint(int index, PointF point);

    void SetMatrix(int index, Matrix matrix);

    void SetVisible(int index, bool visible);

    bool IsVisible(int index);

    int GetVersion();

    GraphicsPath CreatePath();

    GraphicsPath CreatePath(float x, float y);

    RectangleF GetClipBounds();

    RectangleF GetBoundsFor(IStringKey key);
}
