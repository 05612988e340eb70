/*
 * Reads and builds path geometry with System.Drawing types: bounds, clip bounds, outline,
 * endpoints and coordinates for the whole path, and per-index segments, subpaths, closure, kind
 * and length, with MoveTo and LineTo for adding points.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

interface IPathGeometry {
    PointF GetOrigin();

    float[] GetCoordinates();

    Segment2 GetSegment(int index);

    GraphicsPath GetPath(int index);

    RectangleF GetBounds();

    RectangleF GetClipBounds();

    GraphicsPath GetOutline();

    PointF GetStartPoint();

    PointF GetEndPoint();

    void MoveTo(PointF point);

    void LineTo(float x, float y, bool close);

    bool IsClosed(int index);

    StateFlags GetState();

    float GetLength(int index);

    GraphicsPath GetSubPath(int start, int end);

    int GetSegmentKind(int index);

    int GetSegmentCount();

    int GetSegmentIndex(int pathIndex, int offset);
}
