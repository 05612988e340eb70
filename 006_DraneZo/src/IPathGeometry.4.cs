/// <summary>
/// Path geometry addressed by segment index. Each segment gives its mpf data, GraphicsPath, length,
/// type and closed state, and GetSegmentIndex maps a figure and offset to an index. It also reports
/// start, end and current points, plain and control bounds, an outline and sub-paths, and supports
/// MoveTo and ArcTo.
/// </summary>
internal interface IPathGeometry {
  System.Drawing.PointF GetStartPoint();
  float[] GetLengths();
  mpf GetSegment(int index);
  System.Drawing.Drawing2D.GraphicsPath GetSegmentPath(int index);
  System.Drawing.RectangleF GetBounds();
  System.Drawing.RectangleF GetControlBounds();
  System.Drawing.Drawing2D.GraphicsPath GetOutline();
  System.Drawing.PointF GetEndPoint();
  System.Drawing.PointF GetCurrentPoint();
  void MoveTo(System.Drawing.PointF point);
  void ArcTo(float x, float y, bool clockwise);
  bool IsClosed(int index);
  mbn GetMatrix();
  float GetSegmentLength(int index);
  System.Drawing.Drawing2D.GraphicsPath GetSubPath(int start, int end);
  int GetSegmentType(int index);
  int GetSegmentCount();
  int GetSegmentIndex(int figure, int offset);
}
