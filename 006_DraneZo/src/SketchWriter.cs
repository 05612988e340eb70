/// <summary>
/// Appends shapes to a drawing's root group while holding one Matrix2D, which is handed to each
/// shape added through AddPoint, AddLine, AddBezier and AddRect. FlushBuffer moves that matrix into
/// the drawing's transform list and then clears it. Shapes added after a flush therefore receive a
/// null transform, and a second flush adds nothing. The constructor sets the drawing scale to 1000.
/// </summary>
internal sealed class SketchWriter {
  private Matrix2D transform;
  private Drawing2 drawing;
  public SketchWriter(Drawing2 drawing) {
    transform = new Matrix2D();
    this.drawing = drawing;
    drawing.SetScale(1000);
  }
  public Drawing2 GetDrawing() {
    return drawing;
  }
  public void SetOrigin(double x,double y) {
    drawing.SetOriginX(x);
    drawing.SetOriginY(y);
  }
  public void SetExtent(double width,double height) {
    drawing.SetWidth(width);
    drawing.SetHeight(height);
  }
  public void FlushBuffer() {
    if (transform != null) {
      drawing.GetTransforms().Add(transform);
    }
    transform = null;
  }
  public void AddPoint(Coordinate point) {
    var segment = new LineSegment(point.GetX(),point.GetY());
    segment.SetTransform(transform);
    drawing.GetRoot().GetShapes().Add(segment);
  }
  public void AddLine(LineSource line) {
    var shape = new LineShape(line.GetX(),line.GetY());
    shape.SetTransform(transform);
    drawing.GetRoot().GetShapes().Add(shape);
  }
  public void AddBezier(RectSource source) {
    BezierShape shape = new BezierShape(source.GetX1(),source.GetY1(),source.GetX2(),source.GetY2(),source.GetX3(),source.GetY3());
    shape.SetTransform(transform);
    drawing.GetRoot().GetShapes().Add(shape);
  }
  public void AddRect(SizeSource source) {
    var point = new Point2D(source.GetX(),source.GetY());
    point.SetTransform(transform);
    drawing.GetRoot().GetShapes().Add(point);
  }
  internal void AddShapes(ShapeGroup group) {
    foreach (var shape in group.GetShapes()) {
      drawing.GetRoot().GetShapes().Add(shape);
    }
  }
  /// <summary>
  /// Each entry added is what CopyPoint returns, shifted by dx and dy, rather than the group's own
  /// instance as in AddShapes.
  /// </summary>
  internal void AddShapesTransformed(ShapeGroup group,double dx,double dy) {
    foreach (var shape in group.GetShapes()) {
      ICloneableShape copy = shape.CopyPoint();
      copy.Offset(dx,dy);
      drawing.GetRoot().GetShapes().Add(copy);
    }
  }
}
