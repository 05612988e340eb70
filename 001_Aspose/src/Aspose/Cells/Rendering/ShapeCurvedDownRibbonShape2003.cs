/*
 * Draws a curved ribbon auto shape from fixed geometry tables and up to three adjust values read
 * from the shape's geometry. DrawShapeGraph saves the graphics state and works out the adjust
 * values. It then hands the vertex, segment, calculation, adjust, text-rectangle and
 * connection-point tables to AutoShapeImp and wraps that in an AutoShape, which draws into the
 * shape's truncated bounds. The shape's text is drawn next, and the saved state is restored last
 * so the anti-alias setting is undone afterwards. Every instance shares the static tables, while
 * the adjust array belongs to each instance and is replaced on any draw that finds adjust values.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Renderer for one ShapeShape2003 of this ribbon type; the constructor only passes the
	/// graphics, position and shape to BaseShape, and all drawing happens in DrawShapeGraph.
	/// </summary>
	internal class ShapeCurvedDownRibbonShape2003 : BaseShape
	{
		internal const int marker = int.MinValue;

		/// <summary>
		/// Per-instance adjust values handed to AutoShapeImp. It starts as 5400, 5400, 18900, the
		/// same fallbacks DrawShapeGraph uses, and is replaced whenever the shape carries at least
		/// one adjust value. A draw that finds no adjust values uses whatever this array last held.
		/// </summary>
		private int[] mso_sptCurvedDownRibbonDefault = new int[3]
		{
			5400,
			5400,
			18900
		};

		/// <summary>
		/// Four connection points, passed unchanged to AutoShapeImp together with the other tables.
		/// </summary>
		private static readonly Point[] mso_sptCurvedDownRibbonConnectionPoints = new Point[4]
		{
			new Point(10800, -2147483552),
			new Point(2700, -2147483560),
			new Point(10800, 21600),
			new Point(18900, -2147483560)
		};

		private static Rect[] mso_sptCurvedDownRibbonTextRect = new Rect[1]
		{
			new Rect(-2147483643, -2147483564, -2147483632, -2147483555)
		};

		/// <summary>
		/// Formula table handed whole and in this order to AutoShapeImp. It differs from the
		/// up-ribbon table: 1102 and 1103 appear here where that table has 328 and 329, and this
		/// table has extra entries after the one ending in 1047, so the two tables cannot be
		/// swapped.
		/// </summary>
		private static readonly ShapeCalculationData[] mso_sptCurvedDownRibbonCalc = new ShapeCalculationData[]
		{
			new ShapeCalculationData(24576, 1103, 1061, 0),
			new ShapeCalculationData(8193, 327, 1, 3),
			new ShapeCalculationData(24576, 1024, 1063, 0),
			new ShapeCalculationData(8193, 327, 2, 3),
			new ShapeCalculationData(40960, 1030, 0, 1072),
			new ShapeCalculationData(8192, 327, 0, 0),
			new ShapeCalculationData(24576, 1053, 1061, 0),
			new ShapeCalculationData(24576, 1053, 1102, 0),
			new ShapeCalculationData(8192, 327, 2700, 0),
			new ShapeCalculationData(24576, 1081, 1102, 0),
			new ShapeCalculationData(40960, 1033, 0, 1082),
			new ShapeCalculationData(8192, 1063, 21600, 0),
			new ShapeCalculationData(57345, 1086, 1086, 1071),
			new ShapeCalculationData(24576, 1042, 1088, 0),
			new ShapeCalculationData(32768, 21600, 0, 1025),
			new ShapeCalculationData(32768, 21600, 0, 1027),
			new ShapeCalculationData(32768, 21600, 0, 327),
			new ShapeCalculationData(32768, 21600, 0, 1032),
			new ShapeCalculationData(24576, 1036, 1061, 0),
			new ShapeCalculationData(8192, 327, 900, 0),
			new ShapeCalculationData(24576, 1031, 1093, 0),
			new ShapeCalculationData(8192, 327, 1800, 0),
			new ShapeCalculationData(24576, 1048, 1100, 0),
			new ShapeCalculationData(8192, 327, 2700, 0),
			new ShapeCalculationData(24576, 1097, 1102, 0),
			new ShapeCalculationData(24576, 1048, 1061, 0),
			new ShapeCalculationData(32768, 21600, 0, 1043),
			new ShapeCalculationData(32768, 21600, 0, 1045),
			new ShapeCalculationData(32768, 21600, 0, 1047),
			new ShapeCalculationData(57345, 1069, 1069, 1071),
			new ShapeCalculationData(8193, 1091, 2, 3),
			new ShapeCalculationData(24576, 1053, 1094, 0),
			new ShapeCalculationData(8193, 1092, 1, 3),
			new ShapeCalculationData(32768, 21600, 0, 1056),
			new ShapeCalculationData(32768, 21600, 0, 1054),
			new ShapeCalculationData(24576, 1102, 1055, 0),
			new ShapeCalculationData(8192, 1102, 0, 0),
			new ShapeCalculationData(32768, 21600, 0, 1062),
			new ShapeCalculationData(24576, 1102, 1103, 0),
			new ShapeCalculationData(24577, 1064, 1065, 1),
			new ShapeCalculationData(16385, 10800, 1066, 1),
			new ShapeCalculationData(8192, 1067, 0, 1),
			new ShapeCalculationData(24577, 1103, 1, 5400),
			new ShapeCalculationData(32768, 1, 0, 1068),
			new ShapeCalculationData(8193, 1025, 1, 10800),
			new ShapeCalculationData(32768, 1, 0, 1070),
			new ShapeCalculationData(8193, 327, 1, 10800),
			new ShapeCalculationData(32769, 1, 1, 1103),
			new ShapeCalculationData(24577, 1073, 1074, 1),
			new ShapeCalculationData(24577, 1075, 1066, 1),
			new ShapeCalculationData(40960, 1069, 0, 1076),
			new ShapeCalculationData(32768, 10800, 0, 327),
			new ShapeCalculationData(32768, 1, 0, 1077),
			new ShapeCalculationData(8193, 1027, 1, 10800),
			new ShapeCalculationData(57345, 1079, 1079, 1071),
			new ShapeCalculationData(32768, 1, 0, 1080),
			new ShapeCalculationData(8193, 1032, 1, 10800),
			new ShapeCalculationData(24576, 1078, 1061, 0),
			new ShapeCalculationData(24577, 1083, 1084, 1),
			new ShapeCalculationData(24577, 1085, 1066, 1),
			new ShapeCalculationData(40960, 1079, 0, 1069),
			new ShapeCalculationData(32768, 10800, 0, 1032),
			new ShapeCalculationData(32768, 1, 0, 1087),
			new ShapeCalculationData(1, 2700, 1, 10800),
			new ShapeCalculationData(8193, 1102, 1, 2),
			new ShapeCalculationData(32768, 1, 0, 1090),
			new ShapeCalculationData(8193, 1054, 1, 10800),
			new ShapeCalculationData(8192, 327, 5400, 0),
			new ShapeCalculationData(8192, 327, 21600, 0),
			new ShapeCalculationData(24577, 1073, 1, -12),
			new ShapeCalculationData(24577, 1073, 1095, 1),
			new ShapeCalculationData(40960, 1089, 0, 1069),
			new ShapeCalculationData(8193, 1043, 1, 10800),
			new ShapeCalculationData(57345, 1098, 1098, 1071),
			new ShapeCalculationData(32768, 1, 0, 1099),
			new ShapeCalculationData(8193, 1047, 1, 10800),
			new ShapeCalculationData(24577, 1101, 1066, -12),
			new ShapeCalculationData(32768, 10800, 0, 1047),
			new ShapeCalculationData(32768, 21600, 0, 328),
			new ShapeCalculationData(32768, 21600, 0, 329),
			new ShapeCalculationData(32768, 21600, 0, 1024),
			new ShapeCalculationData(32768, 21600, 0, 1026),
			new ShapeCalculationData(32768, 21600, 0, 1028),
			new ShapeCalculationData(32768, 21600, 0, 1030),
			new ShapeCalculationData(32768, 21600, 0, 1031),
			new ShapeCalculationData(32768, 21600, 0, 1033),
			new ShapeCalculationData(32768, 21600, 0, 1034),
			new ShapeCalculationData(32768, 21600, 0, 1035),
			new ShapeCalculationData(32768, 21600, 0, 1037),
			new ShapeCalculationData(32768, 21600, 0, 1044),
			new ShapeCalculationData(32768, 21600, 0, 1046),
			new ShapeCalculationData(32768, 21600, 0, 1048),
			new ShapeCalculationData(32768, 21600, 0, 1049),
			new ShapeCalculationData(32768, 21600, 0, 1053),
			new ShapeCalculationData(32768, 21600, 0, 1055),
			new ShapeCalculationData(32768, 21600, 0, 1059),
			new ShapeCalculationData(32768, 21600, 0, 1060)
		};

		/// <summary>
		/// Segment command list, identical to the one in the up-ribbon class; it is passed to
		/// AutoShapeImp next to the vertex table.
		/// </summary>
		private static readonly ushort[] mso_sptCurvedRibbonSegm = new ushort[]
		{
			8193,
			2,
			8193,
			2,
			24576,
			32768,
			8193,
			2,
			8193,
			2,
			24576,
			32768,
			8193,
			2,
			24576,
			32770,
			8193,
			2,
			24576,
			32770,
			8194,
			1,
			8194,
			1,
			24576,
			32768
		};

		/// <summary>
		/// Outline vertices, passed as they stand to AutoShapeImp. Literal coordinates such as 0,
		/// 2700, 10800, 18900 and 21600 appear among large negative entries, and this class alters
		/// none of them.
		/// </summary>
		private static readonly Point[] mso_sptCurvedDownRibbonVert = new Point[]
		{
			new Point(0, -2147483568),
			new Point(-2147483647, -2147483567),
			new Point(-2147483645, -2147483566),
			new Point(-2147483643, -2147483565),
			new Point(-2147483643, -2147483564),
			new Point(-2147483640, -2147483563),
			new Point(-2147483643, -2147483562),
			new Point(-2147483647, -2147483561),
			new Point(0, 0),
			new Point(2700, -2147483560),
			new Point(0, -2147483568),
			new Point(21600, -2147483568),
			new Point(-2147483634, -2147483567),
			new Point(-2147483633, -2147483566),
			new Point(-2147483632, -2147483565),
			new Point(-2147483632, -2147483564),
			new Point(-2147483631, -2147483563),
			new Point(-2147483632, -2147483562),
			new Point(-2147483634, -2147483561),
			new Point(21600, 0),
			new Point(18900, -2147483560),
			new Point(21600, -2147483568),
			new Point(-2147483643, -2147483564),
			new Point(-2147483629, -2147483559),
			new Point(-2147483627, -2147483558),
			new Point(-2147483625, -2147483557),
			new Point(-2147483625, -2147483556),
			new Point(-2147483643, -2147483564),
			new Point(-2147483632, -2147483564),
			new Point(-2147483622, -2147483559),
			new Point(-2147483621, -2147483558),
			new Point(-2147483620, -2147483557),
			new Point(-2147483620, -2147483556),
			new Point(-2147483632, -2147483564),
			new Point(-2147483643, -2147483555),
			new Point(-2147483618, -2147483554),
			new Point(-2147483616, 21600),
			new Point(10800, 21600),
			new Point(-2147483615, 21600),
			new Point(-2147483614, -2147483554),
			new Point(-2147483632, -2147483555),
			new Point(-2147483632, -2147483564),
			new Point(-2147483614, -2147483553),
			new Point(-2147483615, -2147483552),
			new Point(10800, -2147483552),
			new Point(-2147483616, -2147483552),
			new Point(-2147483618, -2147483553),
			new Point(-2147483643, -2147483564),
			new Point(-2147483643, -2147483555)
		};

		internal ShapeCurvedDownRibbonShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		/// <summary>
		/// Draws the outline through AutoShape and then the text, all between a graphics Save and
		/// Restore.
		/// </summary>
		internal override void DrawShapeGraph()
		{
			// The int casts truncate toward zero, so an X of 10.9 becomes 10; the same truncated
			// values feed both rect and the AutoShape.
			int left = (int)_shape.X;
			int top = (int)_shape.Y;
			int width = (int)_shape.Width;
			int height = (int)_shape.Height;
			RectangleF rect = new RectangleF(left, top, width, height);
			// The state is saved before anti-aliasing is switched on and restored only after the
			// shape and its text are drawn, so smoothing applies to both and is undone at the end.
			GraphicsState gstate = _graphics.Save();
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
			// Fallbacks that match the field's initial contents; they remain in any slot the
			// switch below does not fill from the shape.
			int adjust1 = 5400;
			int adjust2 = 5400;
			int adjust3 = 18900;
			// With zero adjust values this block is skipped, and the field keeps whatever it
			// already held.
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				// Every item is cast to AgdShape, and the cast throws InvalidCastException for any
				// other type. Three items are taken by position. With fewer items, each item's ID
				// picks its slot: 327 is the first, 328 the second, 329 the third.
				switch (_shape.Geometry.AdjustValues.Count)
				{
				case 3:
					adjust1 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
					adjust2 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
					adjust3 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[2]).Value);
					break;
				// Only the ID pairs (327,328), (327,329) and (328,329), in that order, are
				// recognized. Any other pair, such as (328,327), leaves all three at 5400, 5400,
				// 18900, and those values still replace the field.
				case 2:
					if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 328)
					{
						adjust1 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						adjust2 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
						adjust3 = 18900;
					}
					else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
					{
						adjust1 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						adjust2 = 5400;
						adjust3 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
					}
					else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
					{
						adjust1 = 5400;
						adjust2 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						adjust3 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
					}
					break;
				// Any ID other than 327 or 328 falls through to the last branch and fills the
				// third slot. For example, a single item with ID 400 and Value 20000 gives 5400,
				// 5400, 20000.
				case 1:
					if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
					{
						adjust1 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						adjust2 = 5400;
						adjust3 = 18900;
					}
					else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328)
					{
						adjust1 = 5400;
						adjust2 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						adjust3 = 18900;
					}
					else
					{
						adjust1 = 5400;
						adjust2 = 5400;
						adjust3 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
					}
					break;
				// Reached with four or more items; all of them are ignored and the fallbacks are
				// used.
				default:
					adjust1 = 5400;
					adjust2 = 5400;
					adjust3 = 18900;
					break;
				}
				// A new array replaces the instance field, so the static tables stay untouched and
				// only this renderer sees the new values.
				mso_sptCurvedDownRibbonDefault = new int[3]
				{
					adjust1,
					adjust2,
					adjust3
				};
			}
			// Combines the static tables with the adjust array settled above; the four numeric
			// arguments are fixed literals.
			AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptCurvedDownRibbonVert, mso_sptCurvedRibbonSegm, mso_sptCurvedDownRibbonCalc, mso_sptCurvedDownRibbonDefault, mso_sptCurvedDownRibbonTextRect, 21600, 21600, 10800, 10800, mso_sptCurvedDownRibbonConnectionPoints);
			// When IsFillFormat is true, the shape's own fill color is overwritten with white
			// before it is read for the AutoShape, so the change stays on _shape after drawing.
			if (_shape.Fill.IsFillFormat)
			{
				_shape.Fill.FillColor = Color.White;
			}
			// AutoShape receives the truncated bounds, line color, line weight and fill color.
			// Rotation is copied separately before Draw is called.
			AutoShape autoShape = new AutoShape(AutoShapeType2003.CurvedDownRibbon, left, top, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShapeImp);
			autoShape.Rotation = _shape.Rotation;
			autoShape.Draw(_graphics, _shape, rect);
			// Text is drawn over the finished outline while the saved state is still in force.
			DrawText();
			_graphics.Restore(gstate);
		}
	}
}
