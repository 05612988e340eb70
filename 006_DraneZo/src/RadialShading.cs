/*
 * Paints a shading between two points taken from a coordinate rectangle, using colors sampled from
 * the shading functions across a two-value domain. Evaluate transforms the rectangle into page
 * space and lets two AxisPlotter instances draw the extensions beyond each end. It then adds a
 * 101-stop gradient fill clipped to a region, placed at the front of the result. The render mode
 * decides whether a PatternRenderer with a GDI+ brush or a ShapeGroup3 with a LinearGradientSource
 * receives the output.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class RadialShading : PathEvaluator
{
  /// <summary>
  /// Read as x0, y0, x1, y1 at indices 0 to 3.
  /// </summary>
  private readonly double[] coordinates;
  /// <summary>
  /// Index 0 controls the extension past the start point, index 1 the extension past the end point.
  /// </summary>
  private readonly bool[] extend;
  public RadialShading(EvaluationHandler handler, object[] functions, object colorSpace, IBox4 bounds, double[] coordinates, bool[] extend, double[] domain, IByteCursor source, IMatrix matrix) : base(handler, functions, colorSpace, bounds, domain, source, matrix)
  {
    if (coordinates == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1580231808));
    if (extend == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1580231850));
    if (domain == null || domain.Length != 2)
      throw new ArgumentNullException(StringDecoder2.GetString(1580231831));
    if (functions.Length == 0)
      throw new ArgumentNullException(StringDecoder2.GetString(1581115545));
    this.coordinates = coordinates;
    this.extend = extend;
  }

  public override ITransaction Evaluate(IPageContext2 context, double opacity, bool inverse, RenderFlags2? flags = null)
  {
    // The first two entries of the inherited values array bound the sampling range.
    float domainStart = (float) this.values[0];
    float domainEnd = (float) this.values[1];
    IPathBuilder7 area = ObjectFactory6.CreateBorder(RenderFlags2.Default);
    // Corners are visited in the order (x0,y0), (x0,y1), (x1,y1), (x1,y0), so after transforming,
    // point 0 is the start and point 2 is the opposite corner used as the end.
    area.MoveTo((float) this.coordinates[0], (float) this.coordinates[1]);
    area.LineTo((float) this.coordinates[0], (float) this.coordinates[3]);
    area.LineTo((float) this.coordinates[2], (float) this.coordinates[3]);
    area.LineTo((float) this.coordinates[2], (float) this.coordinates[1]);
    IMatrix matrix = PathEvaluator.BuildPathValue(context, this.target, inverse);
    area.Transform(matrix);
    PointF[] points = (area as GraphicsPathBuilder2).Produce().PathPoints;
    float startX = points[0].X;
    float startY = points[0].Y;
    float endX = points[2].X;
    float endY = points[2].Y;
    ColorValue5 startValue = (ColorValue5) this.EvaluateAt(domainStart, 0.0);
    ColorValue5 endValue = (ColorValue5) this.EvaluateAt(domainEnd, 0.0);
    // The alpha is truncated, so an opacity of 0.5 gives 127 and 1.0 gives 255.
    int alpha = (int) (opacity * (double) byte.MaxValue);
    Color startColor = Color.FromArgb(alpha, (int) startValue.GetRed(), (int) startValue.GetGreen(), (int) startValue.GetBlue());
    Color endColor = Color.FromArgb(alpha, (int) endValue.GetRed(), (int) endValue.GetGreen(), (int) endValue.GetBlue());
    float deltaX = endX - startX;
    float deltaY = endY - startY;
    // An explicit flags argument overrides the context's resource mode.
    RenderFlags2 mode = flags.HasValue ? flags.Value : context.Resources();
    ITransaction result;
    if (mode == RenderFlags2.Default)
      result = new PatternRenderer();
    else
      result = new ShapeGroup3();
    // When both offsets are under 0.01 the two points coincide, so the empty result is returned
    // and no brush is built.
    if (Math.Abs(deltaY) < 0.01 && Math.Abs(deltaX) < 0.01)
      return result;
    // The start plotter is anchored on the page edge behind the start point. A positive deltaX
    // puts it at x 0, otherwise at the page width; the same rule on deltaY picks the y edge.
    float startOriginX = deltaX > 0f ? 0.0f : context.Width();
    float originY = deltaY > 0f ? 0.0f : context.Height();
    AxisPlotter startPlotter = new AxisPlotter(startOriginX, originY, startX, startY, deltaX, deltaY, startColor, this.options, mode);
    startPlotter.Draw(result, context.Width(), context.Height(), this.extend[0], matrix);
    // The end plotter uses the opposite edges from the start plotter, so the two extensions point
    // away from each other.
    float endOriginX = deltaX < 0f ? 0.0f : context.Width();
    originY = deltaY < 0f ? 0.0f : context.Height();
    AxisPlotter endPlotter = new AxisPlotter(endOriginX, originY, endX, endY, deltaX, deltaY, endColor, this.options, mode);
    endPlotter.Draw(result, context.Width(), context.Height(), this.extend[1], matrix);
    IPathBuilder7 clip = ObjectFactory6.CreateBorder(mode);
    // If either options extent is zero, the clip joins the plotters' corner points, which are
    // already in page space. Otherwise a box built from the options values is transformed by the
    // same matrix.
    if (this.options.GetBottom() == 0f || this.options.GetLeft() == 0f)
    {
      clip.MoveTo(startPlotter.Corners[0].X, startPlotter.Corners[0].Y);
      clip.LineTo(startPlotter.Corners[1].X, startPlotter.Corners[1].Y);
      clip.LineTo(endPlotter.Corners[1].X, endPlotter.Corners[1].Y);
      clip.LineTo(endPlotter.Corners[0].X, endPlotter.Corners[0].Y);
    }
    else
    {
      // The box starts at (GetTop, GetRight) and spans GetBottom along x and GetLeft along y.
      clip.MoveTo(this.options.GetTop(), this.options.GetRight());
      clip.LineTo(this.options.GetTop() + this.options.GetBottom(), this.options.GetRight());
      clip.LineTo(this.options.GetTop() + this.options.GetBottom(), this.options.GetRight() + this.options.GetLeft());
      clip.LineTo(this.options.GetTop(), this.options.GetRight() + this.options.GetLeft());
      clip.Transform(matrix);
    }
    LinearGradientBrush brush;
    // The exception is rethrown with its own message and no brush is kept.
    try
    {
      brush = new LinearGradientBrush(new PointF(startX, startY), new PointF(endX, endY), startColor, endColor);
    }
    catch (OutOfMemoryException)
    {
      throw new OutOfMemoryException(StringDecoder2.GetString(1580252883));
    }
    // There are steps + 1 samples. For a domain of 0 to 1, the step is 0.01, and index 50 samples
    // 0.5 at stop position 0.5.
    int steps = 100;
    if (mode == RenderFlags2.Default)
    {
      ColorBlend blend = new ColorBlend(steps + 1);
      float step = (domainEnd - domainStart) / (float) steps;
      for (int index = 0; index <= steps; ++index)
      {
        // Positions are offsets from domainStart; blend positions are normalized to 0..1.
        float position = domainStart + (float) index * step;
        ColorValue5 stepValue = (ColorValue5) this.EvaluateAt(position, 0.0);
        blend.Colors[index] = Color.FromArgb(alpha, (int) stepValue.GetRed(), (int) stepValue.GetGreen(), (int) stepValue.GetBlue());
        blend.Positions[index] = (float) index / (float) steps;
      }
      // Inserting at index 0 puts the fill ahead of whatever the plotters added to the result.
      brush.InterpolationColors = blend;
      (result as PatternRenderer).InsertAt(new PathFill2((clip as GraphicsPathBuilder2).Produce(), brush), 0);
    }
    else
    {
      LinearGradientSource gradient = new LinearGradientSource(new PointF(startX, startY), new PointF(endX, endY), ColorValue9.FromDrawingColor(startColor), ColorValue9.FromDrawingColor(endColor));
      LineStyle3[] stops = new LineStyle3[steps + 1];
      // In this mode the GDI+ brush only supplies its bounding rectangle and is disposed straight
      // after.
      gradient.SetRectangle(brush.Rectangle);
      brush.Dispose();
      float stepSize = (domainEnd - domainStart) / (float) steps;
      for (int index = 0; index <= steps; ++index)
      {
        float position = domainStart + (float) index * stepSize;
        ColorValue5 stepValue = (ColorValue5) this.EvaluateAt(position, 0.0);
        stops[index] = new LineStyle3(ColorValue9.FromArgb(alpha, (int) stepValue.GetRed(), (int) stepValue.GetGreen(), (int) stepValue.GetBlue()), (float) index / (float) steps);
      }
      gradient.SetStops(stops);
      (result as ShapeGroup3).InsertItem(new ContentPainter((clip as PathShape2).Produce(), gradient), 0);
    }
    return result;
  }

  /// <summary>
  /// MemberwiseClone is shallow, so the copy shares the coordinates and extend arrays with this
  /// instance.
  /// </summary>
  public override IByteCursor Duplicate() => (IByteCursor) this.MemberwiseClone();
}
