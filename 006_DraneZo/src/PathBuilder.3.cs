using System.Drawing;
#nullable disable

/// <summary>
/// Class for building path
/// </summary>
internal sealed class PathBuilder {
  
  private ICanvas canvas;
  /// <summary>
  /// This starts as (0, 0) until the first MoveTo or LineTo. So MoveBy, LineBy or CurveBy on a
  /// fresh builder measure from the origin. A CurveTo that starts at (0, 0) on a fresh builder also
  /// sends no MoveTo.
  /// </summary>
  private PointF currentPoint;

  /// <summary>
  /// Initializes a new instance of the <see cref="T:PathBuilder" /> class.
  /// </summary>
  /// <param name="path">Canvas to be wrapped</param>
  private PathBuilder(ICanvas path) => canvas = path;

  /// <summary>Creates new instance of PathBuilder.</summary>
  /// <param name="path">Canvas to be wrapped</param>
  /// <returns>New instance of PathBuilder</returns>
  public static PathBuilder Create(ICanvas path) => new PathBuilder(path);

  /// <summary>
  /// Moves current position to point defined by specified coordinates.
  /// </summary>
  /// <param name="x">Coordinate X of the destination point</param>
  /// <param name="y">Coordinate Y of the destination point</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder MoveTo(Coordinate2 x, Coordinate2 y) => this.MoveTo((float) x, (float) y);

  /// <summary>
  /// Moves current position to point defined by specified coordinates.
  /// </summary>
  /// <param name="x">Coordinate X of the destination point</param>
  /// <param name="y">Coordinate Y of the destination point</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder MoveTo(float x, float y) {
    // The current point is stored before the canvas call. If the canvas throws, the builder
    // already holds the new position.
    this.currentPoint = new PointF(x, y);
    this.canvas.MoveTo(this.currentPoint);
    return this;
  }

  /// <summary>
  /// Moves current position to point that is shift of current position by defined point.
  /// </summary>
  /// <param name="vec">Shifting point</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder MoveBy(PointF vec) => this.MoveTo(this.currentPoint.X + vec.X, this.currentPoint.Y + vec.Y);

  /// <summary>
  /// Draws line with start point equal to current position. End point defined by specified coordinates.
  /// </summary>
  /// <param name="x">Coordinate X of the end point</param>
  /// <param name="y">Coordinate Y of the end point</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder LineTo(Coordinate2 x, Coordinate2 y) => this.LineTo((float) x, (float) y);

  /// <summary>
  /// Draws line with start point equal to current position. End point defined by specified coordinates.
  /// </summary>
  /// <param name="x">Coordinate X of the end point</param>
  /// <param name="y">Coordinate Y of the end point</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder LineTo(float x, float y) {
    // As in MoveTo, the current point changes before the canvas is called, and LineBy chains from
    // it.
    this.currentPoint = new PointF(x, y);
    this.canvas.LineTo(this.currentPoint);
    return this;
  }

  /// <summary>
  /// Draws line with start point equal to current position. End point is shift of current position by defined point.
  /// </summary>
  /// <param name="x">Shift from the current point by X</param>
  /// <param name="y">Shift from the current point by Y</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder LineBy(float x, float y) => this.LineTo(this.currentPoint.X + x, this.currentPoint.Y + y);

  /// <summary>
  /// Draws a third degree Bezier curve defined by the four points of the segment.
  /// </summary>
  /// <param name="curve">Coordinates of four points defining the curve</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder CurveTo(BezierSegment curve) => this.CurveTo(curve.Start.X, curve.Start.Y, curve.Control1.X, curve.Control1.Y, curve.Control2.X, curve.Control2.Y, curve.End.X, curve.End.Y);

  /// <summary>
  /// Draws a third degree Bezier curve from the (x1, y1) point to the 
  /// (x3, y3) coordinates. Two Bezier control points are specified by 
  /// (x2, y2) and (xEnd, yEnd) coordinates.
  /// </summary>
  /// <param name="x1">Coordinate X of the start point of the curve</param>
  /// <param name="y1">Coordinate Y of the start point of the curve</param>
  /// <param name="x2">Coordinate X of the first Bezier control point</param>
  /// <param name="y2">Coordinate Y of the first Bezier control point</param>
  /// <param name="xEnd">Coordinate X of the second Bezier control point</param>
  /// <param name="yEnd">Coordinate Y of the second Bezier control point</param>
  /// <param name="x3">Coordinate X of the end point of the curve</param>
  /// <param name="y3">Coordinate Y of the end point of the curve</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder CurveTo(
    Coordinate2 x1,
    Coordinate2 y1,
    Coordinate2 x2,
    Coordinate2 y2,
    Coordinate2 xEnd,
    Coordinate2 yEnd,
    Coordinate2 x3,
    Coordinate2 y3)
  {
    // Each Coordinate2 is converted to float on its own and then drawn through the float overload,
    // so the start point check applies here too.
    return this.CurveTo((float) x1, (float) y1, (float) x2, (float) y2, (float) xEnd, (float) yEnd, (float) x3, (float) y3);
  }

  /// <summary>
  /// Draws a third degree Bezier curve from the (x1, y1) point to the 
  /// (x3, y3) coordinates. Two Bezier control points are specified by 
  /// (x2, y2) and (xEnd, yEnd) coordinates.
  /// </summary>
  /// <param name="x1">Coordinate X of the start point of the curve</param>
  /// <param name="y1">Coordinate Y of the start point of the curve</param>
  /// <param name="x2">Coordinate X of the first Bezier control point</param>
  /// <param name="y2">Coordinate Y of the first Bezier control point</param>
  /// <param name="xEnd">Coordinate X of the second Bezier control point</param>
  /// <param name="yEnd">Coordinate Y of the second Bezier control point</param>
  /// <param name="x3">Coordinate X of the end point of the curve</param>
  /// <param name="y3">Coordinate Y of the end point of the curve</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder CurveTo(
    float x1,
    float y1,
    float x2,
    float y2,
    float xEnd,
    float yEnd,
    float x3,
    float y3)
  {
    // The start point is compared with exact float equality. When it matches the current point, no
    // MoveTo is sent and the curve continues the open subpath. Any difference, however small,
    // starts a new subpath at (x1, y1).
    if (this.currentPoint != new PointF(x1, y1))
      this.canvas.MoveTo(new PointF(x1, y1));
    this.canvas.DrawCurve(new PointF(x2, y2), new PointF(xEnd, yEnd), new PointF(x3, y3));
    // The current point is set to the curve's end only after DrawCurve, so later relative calls
    // measure from (x3, y3). A MoveTo sent above to a different start does not change the current
    // point by itself.
    this.currentPoint = new PointF(x3, y3);
    return this;
  }

  /// <summary>
  /// Draws a third degree Bezier curve whose four points are all 
  /// shifted from the current point.
  /// </summary>
  /// <param name="x1">Coordinate X of the start point. Shift from the current point</param>
  /// <param name="y1">Coordinate Y of the start point. Shift from the current point</param>
  /// <param name="x2">Coordinate X of the first Bezier control point. Shift from the current point</param>
  /// <param name="y2">Coordinate Y of the first Bezier control point. Shift from the current point</param>
  /// <param name="xEnd">Coordinate X of the second Bezier control point. Shift from the current point</param>
  /// <param name="yEnd">Coordinate Y of the second Bezier control point. Shift from the current point</param>
  /// <param name="x3">Coordinate X of the end point of the curve. Shift from the current point</param>
  /// <param name="y3">Coordinate Y of the end point of the curve. Shift from the current point</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder CurveBy(
    Coordinate2 x1,
    Coordinate2 y1,
    Coordinate2 x2,
    Coordinate2 y2,
    Coordinate2 xEnd,
    Coordinate2 yEnd,
    Coordinate2 x3,
    Coordinate2 y3)
  {
    // The converted values are still shifts and are added to the current point in the float
    // overload.
    return this.CurveBy((float) x1, (float) y1, (float) x2, (float) y2, (float) xEnd, (float) yEnd, (float) x3, (float) y3);
  }

  /// <summary>
  /// Draws a third degree Bezier curve from the current position to the 
  /// (xEnd, yEnd) shift. Two Bezier control points are specified by 
  /// (x1, y1) and (x2, y2) coordinates. All three points are shifted from the current point.
  /// </summary>
  /// <param name="x1">Coordinate X of the first Bezier control point. Shift from the current point</param>
  /// <param name="y1">Coordinate Y of the first Bezier control point. Shift from the current point</param>
  /// <param name="x2">Coordinate X of the second Bezier control point. Shift from the current point</param>
  /// <param name="y2">Coordinate Y of the second Bezier control point. Shift from the current point</param>
  /// <param name="xEnd">Coordinate X of the end point of the curve. Shift from the current point</param>
  /// <param name="yEnd">Coordinate Y of the end point of the curve. Shift from the current point</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder CurveBy(float x1, float y1, float x2, float y2, float xEnd, float yEnd) => this.CurveTo(this.currentPoint.X, this.currentPoint.Y, this.currentPoint.X + x1, this.currentPoint.Y + y1, this.currentPoint.X + x2, this.currentPoint.Y + y2, this.currentPoint.X + xEnd, this.currentPoint.Y + yEnd);

  /// <summary>
  /// Draws a third degree Bezier curve whose four points are all 
  /// shifted from the current point.
  /// </summary>
  /// <param name="x1">Coordinate X of the start point. Shift from the current point</param>
  /// <param name="y1">Coordinate Y of the start point. Shift from the current point</param>
  /// <param name="x2">Coordinate X of the first Bezier control point. Shift from the current point</param>
  /// <param name="y2">Coordinate Y of the first Bezier control point. Shift from the current point</param>
  /// <param name="xEnd">Coordinate X of the second Bezier control point. Shift from the current point</param>
  /// <param name="yEnd">Coordinate Y of the second Bezier control point. Shift from the current point</param>
  /// <param name="x3">Coordinate X of the end point of the curve. Shift from the current point on x</param>
  /// <param name="y3">Coordinate Y of the end point of the curve. Shift from the current point on y</param>
  /// <returns>The current PathBuilder</returns>
  public PathBuilder CurveBy(
    float x1,
    float y1,
    float x2,
    float y2,
    float xEnd,
    float yEnd,
    float x3,
    float y3)
  {
    // All four shifts are added to the current point as it was before the call. For example, from
    // (10, 20) with shifts (0,0), (5,0), (10,5), (15,0), the start is (10, 20), which equals the
    // current point, so no MoveTo is sent, and the curve ends at (25, 20). A non-zero start shift
    // opens a new subpath.
    return this.CurveTo(this.currentPoint.X + x1, this.currentPoint.Y + y1, this.currentPoint.X + x2, this.currentPoint.Y + y2, this.currentPoint.X + xEnd, this.currentPoint.Y + yEnd, this.currentPoint.X + x3, this.currentPoint.Y + y3);
  }
}

/// <summary>Holds a kind together with an optional payload.</summary>
internal sealed class TypedPayload
{
  private readonly ElementKind kind;
  /// <summary>
  /// This is null when no payload was given or the raw entry did not hold exactly two items.
  /// </summary>
  private readonly Payload2 payload;

  /// <summary>Initializes a new instance of the TypedPayload class.</summary>
  /// <param name="dash">Kind of the element.</param>
  /// <param name="dashInGaps">Optional payload.</param>
  public TypedPayload(ElementKind dash, Payload2 dashInGaps)
  {
    // Only the kind is required. The payload may be null, and GetPayload then returns null.
    if (dash == null)
      throw new NullArgumentException(StringTable2.GetString2(-1500117728));
    this.kind = dash;
    this.payload = dashInGaps;
  }

  /// <summary>Initializes a new instance of the TypedPayload class.</summary>
  /// <param name="dashParams">Raw entry holding the kind and an optional payload.</param>
  public TypedPayload(RawEntry dashParams)
  {
    // The first entry must be integer text. Otherwise int.Parse throws FormatException, or
    // OverflowException for values outside the int range.
    this.kind = new ElementKind(int.Parse(new TextValue2(dashParams[0].GetValue()).ToString()));
    // A payload is read only when there are exactly two entries. With one entry, or with three or
    // more, the payload stays null and extra entries are ignored.
    if (dashParams.GetCount() != 2L)
      return;
    this.payload = new Payload2(dashParams[1]);
  }

  /// <summary>Gets the kind.</summary>
  public ElementKind GetKind() => this.kind;

  /// <summary>Gets the payload.</summary>
  public Payload2 GetPayload() => this.payload;
}
