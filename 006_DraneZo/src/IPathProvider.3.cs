/// <summary>
/// Path geometry provider with an origin, bounds, clip bounds, start and end points, and indexed
/// segments, paths, point counts, weights and closed flags. GetSubpath takes a start and end index,
/// SetSize can keep the aspect ratio, and Compare relates two indices through an int.
/// </summary>
internal interface IPathProvider
{
    System.Drawing.PointF GetOrigin();

    float[] GetOffsets();

    PathSegment GetSegment(int index);

    System.Drawing.Drawing2D.GraphicsPath GetPath(int index);

    System.Drawing.RectangleF GetBounds();

    System.Drawing.RectangleF GetClipBounds();

    System.Drawing.Drawing2D.GraphicsPath GetOutline();

    System.Drawing.PointF GetStart();

    System.Drawing.PointF GetEnd();

    void SetOrigin(System.Drawing.PointF origin);

    void SetSize(float width, float height, bool keepRatio);

    bool IsClosed(int index);

    PathMatrix GetMatrix();

    float GetWeight(int index);

    System.Drawing.Drawing2D.GraphicsPath GetSubpath(int start, int end);

    int GetPointCount(int index);

    int GetSegmentCount();

    int Compare(int first, int second);
}
