/// <summary>
/// Shape with a transform, a brush and visibility. It reports plain, clip and outer bounds, each
/// either as is or under a Matrix passed in, and it hit-tests points and rectangles. The transform
/// can be read as the current one, a local one or a copy.
/// </summary>
interface IPathShape {
  System.Drawing.RectangleF GetBounds();
  /// <summary>
  /// The Matrix overloads take a transform to apply when computing the rectangle, unlike the
  /// parameterless forms.
  /// </summary>
  System.Drawing.RectangleF GetBounds(System.Drawing.Drawing2D.Matrix transform);
  System.Drawing.RectangleF GetClipBounds();
  System.Drawing.RectangleF GetClipBounds(System.Drawing.Drawing2D.Matrix transform);
  void SetTransform(System.Drawing.Drawing2D.Matrix transform);
  System.Drawing.Drawing2D.Matrix GetTransform();
  System.Drawing.Drawing2D.Matrix GetLocalTransform();
  System.Drawing.Drawing2D.Matrix GetTransformCopy();
  System.Drawing.RectangleF GetOuterBounds();
  System.Drawing.RectangleF GetOuterBounds(System.Drawing.Drawing2D.Matrix transform);
  void SetVisible(bool visible);
  bool IsVisible();
  void SetBrush(BrushHandle brush);
  BrushHandle GetBrush();
  bool ContainsPoint(System.Drawing.PointF point);
  bool ContainsRect(System.Drawing.RectangleF rect);
}
