/*
 * Exposes graphics paths by int index, each with its own geometry, transform and visibility, plus
 * totals for the whole collection. Setters for point, transform and visibility let callers change
 * entries in place.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGraphicsPathCollection
{
    //
    // Instance methods
    //
    GraphicsPath GetPath(int p0);

    GraphicsPath GetClipPath(int p0);

    RectangleF GetBounds(int p0);

    PathPageInfo GetPageInfo();

    int GetPointCount(int p0);

    /// <summary>
    /// GetIndices and GetValues each take two ints plus an array of their element type and return
    /// an array of that same type.
    /// </summary>
    int[] GetIndices(int p0, int p1, int[] p2);

    PointF GetPoint(int p0);

    float[] GetValues(int p0, int p1, float[] p2);

    Matrix GetTransform(int p0);

    GraphicsPath GetOutline(int p0);

    RectangleF GetTotalBounds();

    void SetPoint(int p0, PointF p1);

    void SetTransform(int p0, Matrix p1);

    void SetVisible(int p0, bool p1);

    bool IsVisible(int p0);

    int GetTotalCount();

    GraphicsPath GetFullPath();

    GraphicsPath CreatePath(float p0, float p1);

    RectangleF GetClipBounds();

    RectangleF GetBoundsFor(PathKey p0);
}
