/*
 * Per-index geometry source: for an integer index it returns paths, outlines, clip paths, bounds,
 * points, matrices and visibility, and the point, matrix and visibility can also be set. Queries
 * over the whole content give the full path, the content bounds and the view bounds.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows;

internal interface IPathProvider2
{
    GraphicsPath GetPath(int p0);
    GraphicsPath GetOutline(int p0);
    RectangleF GetBounds(int p0);
    ITextMetrics GetOptions();
    int GetIndex(int p0);
    int[] GetIndices(int p0, int p1, int[] p2);
    PointF GetPoint(int p0);
    float[] GetValues(int p0, int p1, float[] p2);
    Matrix GetMatrix(int p0);
    GraphicsPath GetClipPath(int p0);
    RectangleF GetContentBounds();
    void SetPoint(int p0, PointF p1);
    void SetMatrix(int p0, Matrix p1);
    void SetVisible(int p0, bool p1);
    bool IsVisible(int p0);
    int GetCount();
    GraphicsPath GetFullPath();
    GraphicsPath CreatePath(float p0, float p1);
    RectangleF GetViewBounds();
    RectangleF GetBoundsFor(pdz p0);
}
