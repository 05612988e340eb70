/*
 * Draws a wave shape: DrawShape reads bounds and adjustments from RenderContext2, merges
 * adjustments keyed 327 to 330 over fixed defaults, builds a ShapeGeometry2 from the static tables
 * in a 21600 by 21600 space, and passes it to a ShapeRenderer3 with handle colors and rotation.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class WaveShape : ShapeBase
{
  /// <summary>
  /// Adjustment values given to the geometry; they start equal to the defaults in DrawShape and are
  /// replaced only when the frame has adjustments, so values from an earlier call stay when a later
  /// frame has none.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int[] adjustValues = new int[4]
  {
    -8280,
    24300,
    -1800,
    4050
  };

  internal WaveShape(RenderContext context, float offsetX, float offsetY, ShapeRenderer2 renderer)
    : base(context, offsetX, offsetY, (ShapeObject) renderer)
  {
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static readonly Point[] vertices = new Point[9]
  {
    new Point(0, 0),
    new Point(21600, 0),
    new Point(21600, 21600),
    new Point(0, 21600),
    new Point(0, 0),
    new Point(int.MinValue, -2147483647),
    new Point(-2147483646, -2147483645),
    new Point(-2147483646, 0),
    new Point(-2147483646, 21600)
  };
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static readonly ushort[] segmentInfo = new ushort[9]
  {
    (ushort) 4,
    (ushort) 24576,
    (ushort) 32768,
    (ushort) 1,
    (ushort) 43520,
    (ushort) 32768,
    (ushort) 1,
    (ushort) 43520,
    (ushort) 32803
  };
  /// <summary>
  /// The first four points are the edge midpoints of the 21600 square, 10800 being half of it.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static readonly Point[] connectionPoints = new Point[5]
  {
    new Point(10800, 0),
    new Point(0, 10800),
    new Point(10800, 21600),
    new Point(21600, 10800),
    new Point(int.MinValue, -2147483647)
  };
  /// <summary>
  /// Entries are numbered 327 to 334; 327 to 330 are the same keys DrawShape matches when reading
  /// adjustments.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static readonly PathCommand3[] formulas = new PathCommand3[8]
  {
    new PathCommand3(8192 /*0x2000*/, 327, 0, 0),
    new PathCommand3(8192 /*0x2000*/, 328, 0, 0),
    new PathCommand3(8192 /*0x2000*/, 329, 0, 0),
    new PathCommand3(8192 /*0x2000*/, 330, 0, 0),
    new PathCommand3(8192 /*0x2000*/, 331, 0, 0),
    new PathCommand3(8192 /*0x2000*/, 332, 0, 0),
    new PathCommand3(8192 /*0x2000*/, 333, 0, 0),
    new PathCommand3(8192 /*0x2000*/, 334, 0, 0)
  };
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static readonly PointPair[] textRects = new PointPair[1]
  {
    new PointPair(0, 0, 21600, 21600)
  };

  internal override void DrawShape()
  {
    // The casts truncate toward zero, so a left of 10.7 becomes 10, and the RectangleF below holds
    // the truncated values.
    int left = (int) this.RenderContext2.GetLeft();
    int top = (int) this.RenderContext2.GetTop();
    int width = (int) this.RenderContext2.GetWidth();
    int height = (int) this.RenderContext2.GetHeight();
    RectangleF rectangleF = new RectangleF((float) left, (float) top, (float) width, (float) height);
    GraphicsState gs = this.GraphicsCanvas.Save();
    this.GraphicsCanvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
    ArrayList adjustments = this.RenderContext2.GetFrame().Adjustments;
    int adjust1 = -8280;
    int adjust2 = 24300;
    int adjust3 = -1800;
    int adjust4 = 4050;
    if (this.RenderContext2.GetFrame().Adjustments.Count > 0)
    {
      // Every item is cast to IndexPair2; pairs with other columns are skipped, and when a column
      // repeats the later pair wins.
      foreach (IndexPair2 pair in adjustments)
      {
        if (pair.GetColumn() == 327)
          adjust1 = Convert.ToInt32(pair.GetRow());
        if (pair.GetColumn() == 328)
          adjust2 = Convert.ToInt32(pair.GetRow());
        if (pair.GetColumn() == 329)
          adjust3 = Convert.ToInt32(pair.GetRow());
        if (pair.GetColumn() == 330)
          adjust4 = Convert.ToInt32(pair.GetRow());
      }
      // Columns absent from the list fall back to the local defaults, not to earlier adjustValues.
      this.adjustValues = new int[4]{ adjust1, adjust2, adjust3, adjust4 };
    }
    ShapeGeometry2 geometry = new ShapeGeometry2(WaveShape.vertices, WaveShape.segmentInfo, WaveShape.formulas, this.adjustValues, WaveShape.textRects, 21600, 21600, int.MinValue, int.MinValue, WaveShape.connectionPoints);
    // An empty left handle is set to white in the context itself, before its color is passed to
    // the renderer.
    if (this.RenderContext2.GetLeftHandle().IsEmpty())
      this.RenderContext2.GetLeftHandle().SetColor(Color.White);
    ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.Wave, left, top, width, height, this.RenderContext2.GetRightHandle().GetColor(), this.RenderContext2.GetRightHandle().GetWidth(), this.RenderContext2.GetLeftHandle().GetColor(), geometry);
    renderer.SetRotation((float) this.RenderContext2.GetRotation());
    renderer.Render(this.GraphicsCanvas, this.RenderContext2, rectangleF);
    // Text is drawn after the shape so it lies on top, and before RestoreState so it still uses
    // the smoothing set above.
    this.DrawText();
    this.GraphicsCanvas.RestoreState(gs);
  }
}
