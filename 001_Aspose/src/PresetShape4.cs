/*
 * Draws a preset shape on a 21600 by 21600 reference grid scaled to the shape's bounds. Draw
 * starts from four default adjust values, overrides them from the frame's adjustment pairs whose
 * column is 327 to 330, then builds a ShapeGeometry2 from the static tables and hands it to a
 * ShapeRenderer3 of kind 47. All drawing happens between saving and restoring the graphics state.
 */
using System;
using System.Collections;
using System.Diagnostics;
internal sealed class PresetShape4 : ShapeBase
{
  /// <summary>
  /// Replaced by Draw only when the frame has adjustments, so a later draw with none keeps the
  /// values last set.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int[] adjustValues = new int[4]
  {
    -8280,
    24300,
    -1800,
    4050
  };
  /// <summary>
  /// The first five points trace the corners of the 21600 square and return to the origin.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static readonly System.Drawing.Point[] vertices = new System.Drawing.Point[7]
  {
    new System.Drawing.Point(0, 0),
    new System.Drawing.Point(21600, 0),
    new System.Drawing.Point(21600, 21600),
    new System.Drawing.Point(0, 21600),
    new System.Drawing.Point(0, 0),
    new System.Drawing.Point(int.MinValue, int.MinValue + 1),
    new System.Drawing.Point(int.MinValue + 2, int.MinValue + 3)
  };
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static readonly ushort[] segmentInfo = new ushort[6]
  {
    (ushort) 4,
    (ushort) 24576 /*0x6000*/,
    (ushort) 32768 /*0x8000*/,
    (ushort) 1,
    (ushort) 43520,
    (ushort) 32768 /*0x8000*/
  };
  /// <summary>
  /// The first four sites are the midpoints of the top, left, bottom and right edges.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static readonly System.Drawing.Point[] connectionSites = new System.Drawing.Point[5]
  {
    new System.Drawing.Point(10800, 0),
    new System.Drawing.Point(0, 10800),
    new System.Drawing.Point(10800, 21600),
    new System.Drawing.Point(21600, 10800),
    new System.Drawing.Point(int.MinValue, int.MinValue + 1)
  };
  /// <summary>
  /// The eight formulas refer to ids 327 to 334; the first four are the same ids Draw reads from
  /// the frame.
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
  /// <summary>
  /// The text area spans the whole reference square.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private static readonly PointPair[] textRects = new PointPair[1]
  {
    new PointPair(0, 0, 21600, 21600)
  };

  internal PresetShape4(RenderContext context, float x, float y, ShapeRenderer2 shape)
    : base(context, x, y, (ShapeObject) shape)
  {
  }

  internal override void Draw()
  {
    // The bounds are cut to whole numbers before use, so a left of 10.7 becomes 10 in both the
    // renderer and rect.
    int left = (int) this.buci.GetLeft();
    int top = (int) this.buci.GetTop();
    int width = (int) this.buci.GetWidth();
    int height = (int) this.buci.GetHeight();
    System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float) left, (float) top, (float) width, (float) height);
    // Saving first means the RestoreState at the end undoes the antialiasing and any renderer
    // changes.
    System.Drawing.Drawing2D.GraphicsState gstate = this.buce.Save();
    this.buce.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
    ArrayList adjustments = this.buci.GetFrame().buyr;
    // A fresh array starts from the defaults, so an id the frame lacks falls back to its default,
    // not to an earlier value: a frame with only 328 = 30000 gives {-8280, 30000, -1800, 4050}.
    int[] values = new int[4]
    {
      -8280,
      24300,
      -1800,
      4050
    };
    if (this.buci.GetFrame().buyr.Count > 0)
    {
      foreach (IndexPair2 pair in adjustments)
      {
        // If a column repeats, the last pair wins because each match overwrites the slot.
        if (pair.GetColumn() == 327)
          values[0] = Convert.ToInt32(pair.GetRow());
        if (pair.GetColumn() == 328)
          values[1] = Convert.ToInt32(pair.GetRow());
        if (pair.GetColumn() == 329)
          values[2] = Convert.ToInt32(pair.GetRow());
        if (pair.GetColumn() == 330)
          values[3] = Convert.ToInt32(pair.GetRow());
      }
      this.adjustValues = values;
    }
    ShapeRenderer3 renderer;
    ShapeGeometry2 geometry = new ShapeGeometry2(PresetShape4.vertices, PresetShape4.segmentInfo, PresetShape4.formulas, this.adjustValues, PresetShape4.textRects, 21600, 21600, int.MinValue, int.MinValue, PresetShape4.connectionSites);
    // When aqme() is true on the left handle, aqma is called with white before the renderer reads
    // aqmc().
    if (this.buci.GetLeftHandle().aqme())
      this.buci.GetLeftHandle().aqma(System.Drawing.Color.White);
    renderer = new ShapeRenderer3((ShapeKind4) 47, left, top, width, height, this.buci.GetRightHandle().berc(), this.buci.GetRightHandle().berj(), this.buci.GetLeftHandle().aqmc(), geometry);
    // Rotation is passed before the call that draws into the graphics with the shape and rect.
    renderer.kzo((float) this.buci.GetRotation());
    renderer.kzo(this.buce, this.buci, rect);
    this.lef();
    this.buce.RestoreState(gstate);
  }
}
