/*
 * Index-addressed access to glyph geometry: each glyph has its own path, outline, clip path,
 * bounds, point, transform and visibility, and there are also whole-set bounds, a full path and a
 * count.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web;

internal interface IGlyphSource
{
    GraphicsPath GetPath(int index);

    GraphicsPath GetOutline(int index);

    RectangleF GetBoundsAt(int index);

    ISizeMetrics GetMetrics();

    int GetIndex(int index);

    /// <summary>
    /// GetIndices and GetWidths take an index, a start position and a caller-supplied array, and
    /// return an array of the same element type.
    /// </summary>
    int[] GetIndices(int index, int start, int[] buffer);

    PointF GetPointAt(int index);

    float[] GetWidths(int index, int start, float[] buffer);

    System.Drawing.Drawing2D.Matrix GetTransform(int index);

    GraphicsPath GetClipPath(int index);

    RectangleF GetBounds();

    /// <summary>
    /// SetPointAt, SetTransform and SetVisible are the writers paired with GetPointAt, GetTransform
    /// and IsVisible.
    /// </summary>
    void SetPointAt(int index, PointF offset);

    void SetTransform(int index, System.Drawing.Drawing2D.Matrix matrix);

    void SetVisible(int index, bool value);

    bool IsVisible(int index);

    int GetCount();

    GraphicsPath GetFullPath();

    GraphicsPath GetPathAt(float extraWidth, float extraHeight);

    RectangleF GetClipBounds();

    RectangleF GetBoundsFor(RectSource source);
}
