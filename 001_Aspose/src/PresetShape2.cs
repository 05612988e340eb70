/*
 * Draws an elliptical-ribbon preset shape. Draw reads the shape object's position, size and up to
 * three adjustment entries, merges them with default values into the _adj array, and builds a
 * ShapeGeometry2 from the class's static vertex, segment, formula, guide and point tables. That
 * geometry, together with the object's handle colors, width and rotation, goes to a
 * ShapeRenderer3, which paints onto the shared canvas. The base class then draws the text. Canvas
 * state is saved before antialiasing is switched on and restored as the last step of Draw.
 */
using System;
using System.Drawing;

/// <summary>
/// Elliptical ribbon preset shape.
/// </summary>
internal sealed class PresetShape2 : ShapeBase
{
  /// <summary>
  /// The adjustment values
  /// </summary>
  private int[] _adj = new int[] { 5400, 5400, 18900 };
	/// <summary>
	/// Initializes a new instance of the <see cref="PresetShape2"/> class.
	/// </summary>
	/// <param name="item">The item.</param>
	/// <param name="x">The x.</param>
	/// <param name="y">The y.</param>
	/// <param name="shape">The shape.</param>
	internal PresetShape2(RenderContext item, float x, float y, ShapeRenderer2 shape) : base(item, x, y, (ShapeObject)shape){
	}
	/// <summary>
    /// Renders this instance.
    /// </summary>
    internal override void Draw()
    {
      // Position and size are truncated to int before use. For example, a left of 10.7 becomes 10,
      // so both the bounds rectangle and the renderer receive whole-number coordinates.
      int left = (int)this.shapeObject.GetLeft();
      int top = (int)this.shapeObject.GetTop();
      int wid = (int)this.shapeObject.GetWidth();
      int hei = (int)this.shapeObject.GetHeight();
      // The bounds are built from the truncated ints rather than the original floats, and they are
      // passed to Render together with the shape object.
      System.Drawing.RectangleF bounds = new System.Drawing.RectangleF((float)left, (float)top, (float)wid, (float)hei);

      int first;
      int second;
      int third;

      // The state is captured before antialiasing is enabled, so that RestoreState at the end of
      // Draw returns the canvas to what it was before this call.
      System.Drawing.Drawing2D.GraphicsState state = this.canvas.Save();
      this.canvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
      // Zeroing gives the three locals definite values before the switch, which assigns them from
      // the adjustment entries or from defaults.
      first = second = third = 0;
      // With no adjustment entries, _adj is left untouched. It then keeps the class defaults 5400,
      // 5400 and 18900, or whatever an earlier Draw call stored in it.
      if (this.shapeObject.GetFrame().Adjustments.Count > 0)
      {
        switch (this.shapeObject.GetFrame().Adjustments.Count)
        {
          // With three entries, values are taken purely by position: the rows of entries 0, 1 and
          // 2 become first, second and third, and their columns are not checked.
          case 3:
            first = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetRow());
            second = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[1]).GetRow());
            third = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[2]).GetRow());
            break;

          // With two entries, the columns decide which slots they fill. Column 327 feeds first,
          // 328 feeds second and 329 feeds third, and the slot not named takes its default.
          // Example: columns 327 and 329 with rows 3000 and 20000 give 3000, 5400, 20000.
          case 2:
            if ((((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetColumn() == 327) && (((IndexPair2)this.shapeObject.GetFrame().Adjustments[1]).GetColumn() == 328))
            {
              first = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetRow());
              second = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[1]).GetRow());
              third = 18900;
              break;
            }
            if ((((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetColumn() == 327) && (((IndexPair2)this.shapeObject.GetFrame().Adjustments[1]).GetColumn() == 329))
            {
              first = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetRow());
              second = 5400;
              third = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[1]).GetRow());
              break;
            }
            // This pairing fills second and third from the two rows and gives first the default
            // 5400. For example, columns 328 and 329 with rows 6000 and 17000 give 5400, 6000,
            // 17000.
            if ((((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetColumn() == 328) && (((IndexPair2)this.shapeObject.GetFrame().Adjustments[1]).GetColumn() == 329))
            {
              first = 5400;
              second = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetRow());
              third = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[1]).GetRow());
            }
            break;

          // A single entry goes to first when its column is 327, to second when it is 328, and to
          // third for any other column. The two remaining slots keep their defaults.
          case 1:
            if (((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetColumn() == 327)
            {
              first = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetRow());
              second = 5400;
              third = 18900;
              break;
            }
            if (((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetColumn() == 328)
            {
              first = 5400;
              second = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetRow());
              third = 18900;
              break;
            }
            // Reached only when the column is neither 327 nor 328. For example, a lone row of
            // 19500 yields 5400, 5400, 19500.
            first = 5400;
            second = 5400;
            third = System.Convert.ToInt32(((IndexPair2)this.shapeObject.GetFrame().Adjustments[0]).GetRow());
            break;

          // Four or more entries are not read at all; the three defaults are used instead.
          default:
            first = 5400;
            second = 5400;
            third = 18900;
            break;
        }
        // The merged values replace _adj, so they carry over into later Draw calls on this
        // instance that find no adjustment entries.
        this._adj = new int[] { first, second, third };
      }
      // The geometry combines the static tables, which are shared by every instance, with this
      // instance's current adjustments. Only _adj differs between shapes.
      ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segs, formulas, this._adj, guide, 21600, 21600, 10800, 10800, point);
      // An empty left handle is given white first, so the renderer below receives a concrete color
      // from it as its second color argument.
      if (this.shapeObject.GetLeftHandle().IsEmpty())
      {
        this.shapeObject.GetLeftHandle().SetColor(System.Drawing.Color.White);
      }
      // The renderer receives the truncated position and size, the right handle's color and width,
      // the left handle's color, and the geometry built above.
      ShapeRenderer3 shape = new ShapeRenderer3(ShapeKind4.EllipseRibbon, left, top, wid, hei, this.shapeObject.GetRightHandle().GetColor(), this.shapeObject.GetRightHandle().GetWidth(), this.shapeObject.GetLeftHandle().GetColor(), geometry);
      // Rotation is set on the renderer before Render is called, so the drawing uses the shape
      // object's current rotation converted to float.
      shape.SetRotation((float)this.shapeObject.GetRotation());
      shape.Render(this.canvas, this.shapeObject, bounds);
      // Text is drawn after the shape, on the same canvas, while antialiasing is still switched
      // on.
      base.DrawText();
      // Restores the state captured before antialiasing was enabled, undoing the smoothing change
      // made at the start of Draw.
      this.canvas.RestoreState(state);
    }

  /// <summary>
  /// The point
  /// </summary>
  private static readonly System.Drawing.Point[] point = new System.Drawing.Point[]{new System.Drawing.Point(10800, -2147483552), new System.Drawing.Point(2700, -2147483560), new System.Drawing.Point(10800, 21600), new System.Drawing.Point(18900, -2147483560)};
  /// <summary>
  /// The guide
  /// </summary>
  private static PointPair[] guide = new PointPair[]{new PointPair(-2147483643, -2147483564, -2147483632, -2147483555)};
  /// <summary>
  /// The formulas
  /// </summary>
  private static readonly PathCommand3[] formulas = new PathCommand3[]{new PathCommand3(24576, 1103, 1061, 0), new PathCommand3(8193, 327, 1, 3), new PathCommand3(24576, 1024, 1063, 0), new PathCommand3(8193, 327, 2, 3), new PathCommand3(40960, 1030, 0, 1072), new PathCommand3(8192, 327, 0, 0), new PathCommand3(24576, 1053, 1061, 0), new PathCommand3(24576, 1053, 1102, 0), new PathCommand3(8192, 327, 2700, 0), new PathCommand3(24576, 1081, 1102, 0), new PathCommand3(40960, 1033, 0, 1082), new PathCommand3(8192, 1063, 21600, 0), new PathCommand3(57345, 1086, 1086, 1071), new PathCommand3(24576, 1042, 1088, 0), new PathCommand3(32768, 21600, 0, 1025), new PathCommand3(32768, 21600, 0, 1027), new PathCommand3(32768, 21600, 0, 327), new PathCommand3(32768, 21600, 0, 1032), new PathCommand3(24576, 1036, 1061, 0), new PathCommand3(8192, 327, 900, 0), new PathCommand3(24576, 1031, 1093, 0), new PathCommand3(8192, 327, 1800, 0), new PathCommand3(24576, 1048, 1100, 0), new PathCommand3(8192, 327, 2700, 0), new PathCommand3(24576, 1097, 1102, 0), new PathCommand3(24576, 1048, 1061, 0), new PathCommand3(32768, 21600, 0, 1043), new PathCommand3(32768, 21600, 0, 1045), new PathCommand3(32768, 21600, 0, 1047), new PathCommand3(57345, 1069, 1069, 1071), new PathCommand3(8193, 1091, 2, 3), new PathCommand3(24576, 1053, 1094, 0), new PathCommand3(8193, 1092, 1, 3), new PathCommand3(32768, 21600, 0, 1056), new PathCommand3(32768, 21600, 0, 1054), new PathCommand3(24576, 1102, 1055, 0), new PathCommand3(8192, 1102, 0, 0), new PathCommand3(32768, 21600, 0, 1062), new PathCommand3(24576, 1102, 1103, 0), new PathCommand3(24577, 1064, 1065, 1), new PathCommand3(16385, 10800, 1066, 1), new PathCommand3(8192, 1067, 0, 1), new PathCommand3(24577, 1103, 1, 5400), new PathCommand3(32768, 1, 0, 1068), new PathCommand3(8193, 1025, 1, 10800), new PathCommand3(32768, 1, 0, 1070), new PathCommand3(8193, 327, 1, 10800), new PathCommand3(32769, 1, 1, 1103), new PathCommand3(24577, 1073, 1074, 1), new PathCommand3(24577, 1075, 1066, 1), new PathCommand3(40960, 1069, 0, 1076), new PathCommand3(32768, 10800, 0, 327), new PathCommand3(32768, 1, 0, 1077), new PathCommand3(8193, 1027, 1, 10800), new PathCommand3(57345, 1079, 1079, 1071), new PathCommand3(32768, 1, 0, 1080), new PathCommand3(8193, 1032, 1, 10800), new PathCommand3(24576, 1078, 1061, 0), new PathCommand3(24577, 1083, 1084, 1), new PathCommand3(24577, 1085, 1066, 1), new PathCommand3(40960, 1079, 0, 1069), new PathCommand3(32768, 10800, 0, 1032), new PathCommand3(32768, 1, 0, 1087), new PathCommand3(1, 2700, 1, 10800), new PathCommand3(8193, 1102, 1, 2), new PathCommand3(32768, 1, 0, 1090), new PathCommand3(8193, 1054, 1, 10800), new PathCommand3(8192, 327, 5400, 0), new PathCommand3(8192, 327, 21600, 0), new PathCommand3(24577, 1073, 1, -12), new PathCommand3(24577, 1073, 1095, 1), new PathCommand3(40960, 1089, 0, 1069), new PathCommand3(8193, 1043, 1, 10800), new PathCommand3(57345, 1098, 1098, 1071), new PathCommand3(32768, 1, 0, 1099), new PathCommand3(8193, 1047, 1, 10800), new PathCommand3(24577, 1101, 1066, -12), new PathCommand3(32768, 10800, 0, 1047), new PathCommand3(32768, 21600, 0, 328), new PathCommand3(32768, 21600, 0, 329), new PathCommand3(32768, 21600, 0, 1024), new PathCommand3(32768, 21600, 0, 1026), new PathCommand3(32768, 21600, 0, 1028), new PathCommand3(32768, 21600, 0, 1030), new PathCommand3(32768, 21600, 0, 1031), new PathCommand3(32768, 21600, 0, 1033), new PathCommand3(32768, 21600, 0, 1034), new PathCommand3(32768, 21600, 0, 1035), new PathCommand3(32768, 21600, 0, 1037), new PathCommand3(32768, 21600, 0, 1044), new PathCommand3(32768, 21600, 0, 1046), new PathCommand3(32768, 21600, 0, 1048), new PathCommand3(32768, 21600, 0, 1049), new PathCommand3(32768, 21600, 0, 1053), new PathCommand3(32768, 21600, 0, 1055), new PathCommand3(32768, 21600, 0, 1059), new PathCommand3(32768, 21600, 0, 1060)};
  /// <summary>
  /// The s segs
  /// </summary>
  private static readonly ushort[] segs = new ushort[]{0x2001, 2, 0x2001, 2, 0x6000, 0x8000, 0x2001, 2, 0x2001, 2, 0x6000, 0x8000, 0x2001, 2, 0x6000, 0x8002, 0x2001, 2, 0x6000, 0x8002, 0x2002, 1, 0x2002, 1, 0x6000, 0x8000};
  /// <summary>
  /// The vertices
  /// </summary>
  private static readonly Point[] vertices = new Point[]{
    new Point(0, -2147483568), new Point(-2147483647, -2147483567), new Point(-2147483645, -2147483566), new Point(-2147483643, -2147483565), new Point(-2147483643, -2147483564), new Point(-2147483640, -2147483563), new Point(-2147483643, -2147483562), new Point(-2147483647, -2147483561), new Point(0, 0), new Point(2700, -2147483560), 
    new Point(0, -2147483568), new Point(21600, -2147483568), new Point(-2147483634, -2147483567), new Point(-2147483633, -2147483566), new Point(-2147483632, -2147483565), new Point(-2147483632, -2147483564), new Point(-2147483631, -2147483563), new Point(-2147483632, -2147483562), new Point(-2147483634, -2147483561), new Point(21600, 0), 
    new Point(18900, -2147483560), new Point(21600, -2147483568), new Point(-2147483643, -2147483564), new Point(-2147483629, -2147483559), new Point(-2147483627, -2147483558), new Point(-2147483625, -2147483557), new Point(-2147483625, -2147483556), new Point(-2147483643, -2147483564), new Point(-2147483632, -2147483564), 
    new Point(-2147483622, -2147483559), new Point(-2147483621, -2147483558), new Point(-2147483620, -2147483557), new Point(-2147483620, -2147483556), new Point(-2147483632, -2147483564), new Point(-2147483643, -2147483555), new Point(-2147483618, -2147483554), new Point(-2147483616, 21600), new Point(10800, 21600), new Point(-2147483615, 21600), 
    new Point(-2147483614, -2147483554), new Point(-2147483632, -2147483555), new Point(-2147483632, -2147483564), new Point(-2147483614, -2147483553), new Point(-2147483615, -2147483552), new Point(10800, -2147483552), new Point(-2147483616, -2147483552), new Point(-2147483618, -2147483553), new Point(-2147483643, -2147483564), 
    new Point(-2147483643, -2147483555)};
}
