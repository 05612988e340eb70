/*
 * Renders the upward curved ribbon with the same steps as its down-ribbon counterpart but with its
 * own tables and defaults of 5400, 16200, 2700. DrawShapeGraph brackets the drawing in a graphics
 * Save and Restore and takes adjust values from the shape's geometry by count and ID. It stores
 * them in the per-instance adjust array and gives that array, with the shared static tables, to
 * AutoShapeImp. An AutoShape built from the shape's bounds, line and fill then draws it, and the
 * text follows.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Renderer for one ShapeShape2003 of the upward ribbon type; the constructor only forwards its
	/// arguments to BaseShape.
	/// </summary>
	internal class ShapeCurvedUpRibbonShape2003 : BaseShape
	{
		internal const int marker = int.MinValue;

		/// <summary>
		/// Adjust values belonging to this renderer; the initial 5400, 16200, 2700 stay in use
		/// until a draw finds adjust values on the shape and replaces the array.
		/// </summary>
		private int[] mso_sptCurvedUpRibbonDefault = new int[3]
		{
			5400,
			16200,
			2700
		};

		/// <summary>
		/// Four connection points handed unchanged to AutoShapeImp.
		/// </summary>
		private static readonly Point[] mso_sptCurvedUpRibbonConnectionPoints = new Point[4]
		{
			new Point(10800, 0),
			new Point(2700, -2147483635),
			new Point(10800, -2147483612),
			new Point(18900, -2147483635)
		};

		private static Rect[] mso_sptCurvedUpRibbonTextRect = new Rect[1]
		{
			new Rect(-2147483643, -2147483619, -2147483632, -2147483641)
		};

		/// <summary>
		/// Formula table passed in order to AutoShapeImp. Operands 328 and 329 appear directly
		/// where the down-ribbon table has 1102 and 1103, and the table ends with the entry ending
		/// in 1047.
		/// </summary>
		private static readonly ShapeCalculationData[] mso_sptCurvedUpRibbonCalc = new ShapeCalculationData[]
		{
			new ShapeCalculationData(24576, 329, 1061, 0),
			new ShapeCalculationData(8193, 327, 1, 3),
			new ShapeCalculationData(24576, 1024, 1063, 0),
			new ShapeCalculationData(8193, 327, 2, 3),
			new ShapeCalculationData(40960, 1030, 0, 1072),
			new ShapeCalculationData(8192, 327, 0, 0),
			new ShapeCalculationData(24576, 1053, 1061, 0),
			new ShapeCalculationData(24576, 1053, 328, 0),
			new ShapeCalculationData(8192, 327, 2700, 0),
			new ShapeCalculationData(24576, 1081, 328, 0),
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
			new ShapeCalculationData(24576, 1097, 328, 0),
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
			new ShapeCalculationData(24576, 328, 1055, 0),
			new ShapeCalculationData(8192, 328, 0, 0),
			new ShapeCalculationData(32768, 21600, 0, 1062),
			new ShapeCalculationData(24576, 328, 329, 0),
			new ShapeCalculationData(24577, 1064, 1065, 1),
			new ShapeCalculationData(16385, 10800, 1066, 1),
			new ShapeCalculationData(8192, 1067, 0, 1),
			new ShapeCalculationData(24577, 329, 1, 5400),
			new ShapeCalculationData(32768, 1, 0, 1068),
			new ShapeCalculationData(8193, 1025, 1, 10800),
			new ShapeCalculationData(32768, 1, 0, 1070),
			new ShapeCalculationData(8193, 327, 1, 10800),
			new ShapeCalculationData(32769, 1, 1, 329),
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
			new ShapeCalculationData(8193, 328, 1, 2),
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
			new ShapeCalculationData(32768, 10800, 0, 1047)
		};

		/// <summary>
		/// Same segment command list as the down-ribbon class, paired here with this class's vertex
		/// table.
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
		/// Outline vertices mixing literal coordinates with large negative entries; this class
		/// passes them through unchanged.
		/// </summary>
		private static readonly Point[] mso_sptCurvedUpRibbonVert = new Point[]
		{
			new Point(0, -2147483648),
			new Point(-2147483647, -2147483646),
			new Point(-2147483645, -2147483644),
			new Point(-2147483643, -2147483642),
			new Point(-2147483643, -2147483641),
			new Point(-2147483640, -2147483639),
			new Point(-2147483643, -2147483638),
			new Point(-2147483647, -2147483637),
			new Point(0, 21600),
			new Point(2700, -2147483635),
			new Point(0, -2147483648),
			new Point(21600, -2147483648),
			new Point(-2147483634, -2147483646),
			new Point(-2147483633, -2147483644),
			new Point(-2147483632, -2147483642),
			new Point(-2147483632, -2147483641),
			new Point(-2147483631, -2147483639),
			new Point(-2147483632, -2147483638),
			new Point(-2147483634, -2147483637),
			new Point(21600, 21600),
			new Point(18900, -2147483635),
			new Point(21600, -2147483648),
			new Point(-2147483643, -2147483641),
			new Point(-2147483629, -2147483628),
			new Point(-2147483627, -2147483626),
			new Point(-2147483625, -2147483624),
			new Point(-2147483625, -2147483623),
			new Point(-2147483643, -2147483641),
			new Point(-2147483632, -2147483641),
			new Point(-2147483622, -2147483628),
			new Point(-2147483621, -2147483626),
			new Point(-2147483620, -2147483624),
			new Point(-2147483620, -2147483623),
			new Point(-2147483632, -2147483641),
			new Point(-2147483643, -2147483619),
			new Point(-2147483618, -2147483617),
			new Point(-2147483616, 0),
			new Point(10800, 0),
			new Point(-2147483615, 0),
			new Point(-2147483614, -2147483617),
			new Point(-2147483632, -2147483619),
			new Point(-2147483632, -2147483641),
			new Point(-2147483614, -2147483613),
			new Point(-2147483615, -2147483612),
			new Point(10800, -2147483612),
			new Point(-2147483616, -2147483612),
			new Point(-2147483618, -2147483613),
			new Point(-2147483643, -2147483641),
			new Point(-2147483643, -2147483619)
		};

		internal ShapeCurvedUpRibbonShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		/// <summary>
		/// Resolves the adjust values, draws the outline through AutoShape, then draws the text,
		/// all inside a saved graphics state.
		/// </summary>
		internal override void DrawShapeGraph()
		{
			// Bounds are truncated toward zero, so a Width of 99.7 becomes 99.
			int left = (int)_shape.X;
			int top = (int)_shape.Y;
			int width = (int)_shape.Width;
			int height = (int)_shape.Height;
			RectangleF rect = new RectangleF(left, top, width, height);
			// Restore runs only after DrawText, so anti-aliasing covers both the outline and the
			// text and is then reverted.
			GraphicsState gstate = _graphics.Save();
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
			// Fallbacks equal to the field's starting values; any slot the switch does not fill
			// from the shape keeps one of these.
			int adjust1 = 5400;
			int adjust2 = 16200;
			int adjust3 = 2700;
			// An empty list skips the block and leaves the field as it was from the last draw or
			// its initializer.
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				// Items must be AgdShape or the cast throws. Three items are taken in position
				// order; with one or two items, ID 327 fills the first slot, 328 the second, and
				// 329 the third.
				switch (_shape.Geometry.AdjustValues.Count)
				{
				case 3:
					adjust1 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
					adjust2 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
					adjust3 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[2]).Value);
					break;
				// Unrecognized ID pairs, for example (329,327), fall through with no branch taken,
				// so the field becomes 5400, 16200, 2700.
				case 2:
					if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 328)
					{
						adjust1 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						adjust2 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
						adjust3 = 2700;
					}
					else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
					{
						adjust1 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						adjust2 = 16200;
						adjust3 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
					}
					else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
					{
						adjust1 = 5400;
						adjust2 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						adjust3 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
					}
					break;
				// A single item whose ID is neither 327 nor 328 is taken as the third slot; ID 329
				// with Value 4000 gives 5400, 16200, 4000.
				case 1:
					if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
					{
						adjust1 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						adjust2 = 16200;
						adjust3 = 2700;
					}
					else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328)
					{
						adjust1 = 5400;
						adjust2 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						adjust3 = 2700;
					}
					else
					{
						adjust1 = 5400;
						adjust2 = 16200;
						adjust3 = global::System.Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
					}
					break;
				// Four or more items ignore the shape's values entirely.
				default:
					adjust1 = 5400;
					adjust2 = 16200;
					adjust3 = 2700;
					break;
				}
				// The instance field gets a new array, so other renderers and the static tables
				// are unaffected.
				mso_sptCurvedUpRibbonDefault = new int[3]
				{
					adjust1,
					adjust2,
					adjust3
				};
			}
			// The four numeric arguments are the same fixed literals the down-ribbon class passes.
			AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptCurvedUpRibbonVert, mso_sptCurvedRibbonSegm, mso_sptCurvedUpRibbonCalc, mso_sptCurvedUpRibbonDefault, mso_sptCurvedUpRibbonTextRect, 21600, 21600, 10800, 10800, mso_sptCurvedUpRibbonConnectionPoints);
			// A true IsFillFormat forces the shape's own fill color to white, and that change
			// remains on _shape.
			if (_shape.Fill.IsFillFormat)
			{
				_shape.Fill.FillColor = Color.White;
			}
			// Rotation is set on the AutoShape before Draw, which draws into rect.
			AutoShape autoShape = new AutoShape(AutoShapeType2003.CurvedUpRibbon, left, top, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShapeImp);
			autoShape.Rotation = _shape.Rotation;
			autoShape.Draw(_graphics, _shape, rect);
			DrawText();
			_graphics.Restore(gstate);
		}
	}
}
