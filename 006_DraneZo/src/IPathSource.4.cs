/// <summary>
/// Path made of segments that can be read and extended: it exposes start, current and last points,
/// plain and control bounds, and GDI+ GraphicsPath views of the whole path, one segment or an index
/// range. MoveTo and LineTo add to it.
/// </summary>
internal interface IPathSource {
  System.Drawing.PointF GetStartPoint();
  float[] GetPathTypes();
  cft GetSegment(int index);
  System.Drawing.Drawing2D.GraphicsPath GetSegmentPath(int index);
  System.Drawing.RectangleF GetBounds();
  System.Drawing.RectangleF GetControlBounds();
  System.Drawing.Drawing2D.GraphicsPath GetPath();
  System.Drawing.PointF GetCurrentPoint();
  System.Drawing.PointF GetLastPoint();
  void MoveTo(System.Drawing.PointF point);
  void LineTo(float x, float y, bool close);
  bool IsClosedAt(int index);
  lww GetIterator();
  float GetLength(int index);
  System.Drawing.Drawing2D.GraphicsPath GetSubPath(int start, int end);
  int GetPointCount(int index);
  int GetSegmentCount();
  int GetPointIndex(int segment, int point);
}
