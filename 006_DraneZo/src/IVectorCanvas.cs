using System.Drawing;

internal interface IVectorCanvas
{
    void BeginPath();

    /// <summary>
    /// chars, xPositions and yPositions are parallel arrays indexed together, so their lengths need
    /// to match.
    /// </summary>
    void DrawGlyphs(char[] chars, int[] xPositions, int[] yPositions, bool fill);

    /// <summary>
    /// Arc, chord and pie each take a bounding rectangle plus start and end points.
    /// </summary>
    void DrawArc(RectangleF bounds, PointF start, PointF end, bool fill);

    void DrawPolyline(float[] points, bool fill);

    void DrawChord(RectangleF bounds, PointF start, PointF end, bool fill);

    void DrawRect(RectangleF bounds, bool fill);

    void FillRect(RectangleF bounds, bool fill);

    void DrawRoundRect(RectangleF bounds, float radiusX, float radiusY, bool fill);

    void DrawPie(RectangleF bounds, PointF start, PointF end, bool fill);

    void SetClip(zlx clip);

    bool IsEmpty();
}
