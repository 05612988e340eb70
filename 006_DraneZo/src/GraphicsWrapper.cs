/*
 * Exposes a PresentationDocument to scripts as a ScriptObject, forwarding every call to the
 * graphics field that the constructor sets. Each member is a one-line delegation, so its result is
 * whatever the document call returns. Many names differ from the call they forward to: the width
 * and height queries return shape counts, and the gradient builders add lines and connectors. Line
 * width and miter limit live on the document's current shape, so they act on whichever shape is
 * current at call time.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed partial class GraphicsWrapper : ScriptObject
{
  /// <summary>
  /// Stores the document that all other members forward to.
  /// </summary>
  internal GraphicsWrapper(PresentationDocument a)
  {
    graphics = a;
  }

  public ShapeBuilder4 GetCurrentState() => graphics.GetCursorHandle();

  /// <summary>
  /// Returns the document's total shape count.
  /// </summary>
  public int GetWidth() => graphics.GetTotalShapeCount();

  /// <summary>
  /// Returns GetShapeCount, which is a separate figure from the total that GetWidth reports.
  /// </summary>
  public int GetHeight() => graphics.GetShapeCount();

  /// <summary>
  /// Line width is read from and written to the current shape's width.
  /// </summary>
  public float GetLineWidth() => graphics.GetCurrentShape().GetWidth();

  public void SetLineWidth(float value) => graphics.GetCurrentShape().SetWidth(value);

  /// <summary>
  /// Miter limit is read from and written to the current shape's height.
  /// </summary>
  public float GetMiterLimit() => graphics.GetCurrentShape().GetHeight();

  public void SetMiterLimit(float value) => graphics.GetCurrentShape().SetHeight(value);

  public ScaledElement GetFontByIndex(int index) => graphics.GetShapeAt(index);

  public ConstraintCarrier GetPalette()
  {
    return graphics.GetFillFormat();
  }

  public ShapeLayer2 CreateTextFormat(PathElement2 format)
  {
    return graphics.GetLineFormat(format);
  }

  /// <summary>
  /// Adds a text box from plain text, size, style, offsets and font name, and returns it.
  /// </summary>
  public PositionedItem CreateFont(string text, float size, FontStyle style, float dx, 
    float dy, string fontName) => graphics.AddTextBox(text, size, style, dx, dy, 
    fontName);

  /// <summary>
  /// Adds a styled text box from an embedded font source; this overload takes no FontStyle.
  /// </summary>
  public PositionedItem CreateFont(EmbeddedFontSource2 text, float size, float dx, 
    float dy, string fontName) => graphics.AddStyledTextBox(text, size, dx, dy, fontName);

  /// <summary>
  /// Adds an image, passing the six numbers through in order.
  /// </summary>
  public MatrixWrapper CreateMatrix(float left, float top, float right, 
    float bottom, float sharpness, float radius) => graphics.AddImage(left, top, 
    right, bottom, sharpness, radius);

  /// <summary>
  /// The three text-run builders add a text frame from a string, an empty frame, or a frame built
  /// from a list of runs.
  /// </summary>
  public PathElement2 CreateTextRun(string text) => graphics.AddTextFrame(text);

  public PathElement2 CreateTextRun() => graphics.AddEmptyTextFrame();

  public PathElement2 CreateTextRun(List<ShapeGroup> messages) => graphics.AddTextRuns(messages);

  /// <summary>
  /// Adds a single point, or a polyline point when markers are given.
  /// </summary>
  public ShapeGroup CreatePath(PointF leftUpper, bool isStatic) => graphics.AddPoint(leftUpper, 
    isStatic);

  public ShapeGroup CreatePath(PointF leftUpper, List<ColorTransformBase> markers, bool isStatic) => 
    graphics.AddPolylinePoint(leftUpper, markers, isStatic);

  /// <summary>
  /// Adds an arc, passing all six arguments through unchanged.
  /// </summary>
  public RotatedStamp CreateEllipse(PointF origin, SizeF size, float angle, bool isStatic,
    TextDirection filterViewer, bool getFreshList) => graphics.AddArc(origin, size, angle, 
    isStatic, filterViewer, getFreshList);

  /// <summary>
  /// Polygon, polyline and bezier add a polygon, a freeform and a path from the same point array
  /// and stroke flag.
  /// </summary>
  public ExpressionNode CreatePolygon(PointF[] points, bool isStroked) => graphics.AddPolygon(points, 
    isStroked);

  public ExpressionNode6 CreatePolyline(PointF[] points, bool isStroked) => graphics.AddFreeform(points, 
    isStroked);

  public LeafHandle CreateBezier(PointF[] points, bool isStroked) => graphics.AddPath(points, 
    isStroked);

  /// <summary>
  /// Brushes and pens are built from either a Paint or a plain Color.
  /// </summary>
  public ObjectHandle CreateSolidBrush(Paint paint) => graphics.AddBrush(paint);

  public ObjectHandle CreateSolidBrush(Color color) => graphics.AddSolidBrush(color);

  public GradientStop CreatePen(Paint paint, float outlineWidth) => graphics.AddPen(paint, 
    outlineWidth);

  public GradientStop CreatePen(Color color, float outlineWidth) => graphics.AddSolidPen(color, 
    outlineWidth);

  /// <summary>
  /// Both linear-gradient builders add a line, with or without stops.
  /// </summary>
  public ConnectorShape CreateLinearGradient(List<GradientStop> stops, PointF startPoint, PointF endPoint) => 
    graphics.AddLine(stops, startPoint, endPoint);

  public ConnectorShape CreateLinearGradient(PointF startPoint, PointF endPoint) => graphics.AddSimpleLine(
    startPoint, endPoint);

  /// <summary>
  /// Both radial-gradient builders add a connector with inner and outer radii.
  /// </summary>
  public SpanElement2 CreateRadialGradient(List<GradientStop> stops, PointF startPoint, PointF endPoint, 
    float radiusIn, float radiusOut) => graphics.AddConnector(stops, startPoint, 
    endPoint, radiusIn, radiusOut);

  public SpanElement2 CreateRadialGradient(PointF startPoint, PointF endPoint, float radiusIn, 
    float radiusOut) => graphics.AddSimpleConnector(startPoint, endPoint, radiusIn, 
    radiusOut);

  /// <summary>
  /// Image drawing adds a rectangle shape; text drawing adds an image shape from a resource file or
  /// from a string.
  /// </summary>
  public EmbeddedImage CreateImageDrawing(ScaledElement p, RectangleF area, RectangleF minSize) => graphics.AddRectangleShape(
    p, area, minSize);

  public ImageFileElement CreateTextDrawing(ResourceFile fl, RectangleF area, RectangleF minSize) => 
    graphics.AddImageShape(fl, area, minSize);

  public ImageFileElement CreateTextDrawing(string text, RectangleF area, RectangleF minSize) => 
    graphics.AddImageFileShape(text, area, minSize);

  public Paint CreateColor(Color color) => graphics.CreateColor(color);

  /// <summary>
  /// The int overload named for c, m, y and k forwards to CreateArgbColor, and the float overloads
  /// use the scaled variants.
  /// </summary>
  public Paint CreateColor(int c, int m, int y, int k) => graphics.CreateArgbColor(c, m, y, k);

  public Paint CreateColor(int red, int green, int blue) => graphics.CreateRgbColor(red, green, 
    blue);

  public Paint CreateColor(float c, float m, float y, float k) => graphics.CreateScaledArgbColor(c, m, y, 
    k);

  public Paint CreateColor(float red, float green, float blue) => graphics.CreateScaledRgbColor(red, 
    green, blue);

  /// <summary>
  /// A space name or a BinaryLoader combined with a component series gives a named or bitmap-based
  /// color.
  /// </summary>
  public Paint CreateColor(string space, float[] series) => graphics.CreateNamedColor(space, series);

  public Paint CreateColor(BinaryLoader space, float[] series) => graphics.CreateBitmapColor(space,
    series);

  public void DrawString(string space, int initialPage, int finalPage)
  {
    // Adds a hyperlink named by the string; initialPage is passed as is, and finalPage is wrapped
    // in a TaggedNode.
    graphics.AddHyperlink(space, initialPage, new TaggedNode(finalPage));
  }
}
