/*
 * Draws the longest curved connector from a thirteen-point outline on a 21600 grid through
 * AutoShape, placed at the shape's truncated X, Y, Width and Height. Adjust values with IDs 327,
 * 328 and 329 are gathered into the defaults array. That array goes to AutoShapeImp with a
 * fourteen-entry calculation table built once when the type is first used. Line, fill, rotation
 * and flip settings are copied from the shape first.
 */
namespace Aspose.Cells.Rendering
{
	internal class ShapeCurvedConnector5Shape2003 : BaseShape
	{
		internal const int marker = int.MinValue;

		private static readonly System.Drawing.Point[] mso_sptConnectorCurveExtraLongVert;

		private static readonly ushort[] mso_sptConnectorCurveExtraLongSegm;

		private static readonly ShapeCalculationData[] mso_sptConnectorCurveExtraLongCalc;

		private static readonly System.Drawing.Point[] mso_sptEmptyConnectionPoints;

		/// <summary>
		/// There are three defaults, all starting at 0. They are replaced only by a draw whose
		/// shape has adjust entries.
		/// </summary>
		private int[] mso_sptConnectorCurveExtraLongDefault = new int[3];

		internal ShapeCurvedConnector5Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			int num = (int)_shape.X;
			int num2 = (int)_shape.Y;
			int num3 = (int)_shape.Width;
			int num4 = (int)_shape.Height;
			System.Drawing.RectangleF destRect = new System.Drawing.RectangleF(num, num2, num3, num4);
			System.Collections.ArrayList adjustValues = _shape.Geometry.AdjustValues;
			int num5 = 0;
			int num6 = 0;
			int num7 = 0;
			// The IDs are matched anywhere in the list. An ID that is absent becomes 0 once the
			// list is non-empty, a repeated ID keeps its last value, and a non-AgdShape entry
			// makes the cast throw.
			if (adjustValues.Count > 0)
			{
				foreach (AgdShape item in adjustValues)
				{
					if (item.ID == 327)
					{
						num5 = System.Convert.ToInt32(item.Value);
					}
					if (item.ID == 328)
					{
						num6 = System.Convert.ToInt32(item.Value);
					}
					if (item.ID == 329)
					{
						num7 = System.Convert.ToInt32(item.Value);
					}
				}
				mso_sptConnectorCurveExtraLongDefault = new int[3]
				{
					num5,
					num6,
					num7
				};
			}
			AutoShapeImp autoShape_IMP = new AutoShapeImp(mso_sptConnectorCurveExtraLongVert, mso_sptConnectorCurveExtraLongSegm, mso_sptConnectorCurveExtraLongCalc, mso_sptConnectorCurveExtraLongDefault, null, 21600, 21600, int.MinValue, int.MinValue, mso_sptEmptyConnectionPoints);
			AutoShape autoShape = new AutoShape(AutoShapeType2003.ConnectorCurveExtraLong, num, num2, num3, num4, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShape_IMP);
			autoShape.Rotation = _shape.Rotation;
			autoShape.FlipHorizontal = _shape.IsHorizonalFlipped;
			autoShape.FlipVertical = _shape.IsVerticalFlipped;
			autoShape.Draw(_graphics, _shape, destRect);
		}

		/// <summary>
		/// Builds the fourteen-entry calculation table. Its entries reference IDs 327, 328 and 329
		/// and several values in the 1024 range. It is called only from the static constructor, so
		/// every instance shares one array.
		/// </summary>
		private static ShapeCalculationData[] CreateConnectorCurveExtraLongCalc()
		{
			return new ShapeCalculationData[14]
			{
				new ShapeCalculationData(8193, 327, 1, 2),
				new ShapeCalculationData(8192, 327, 0, 0),
				new ShapeCalculationData(8193, 328, 1, 4),
				new ShapeCalculationData(8193, 328, 1, 2),
				new ShapeCalculationData(8193, 328, 3, 4),
				new ShapeCalculationData(24578, 1031, 327, 0),
				new ShapeCalculationData(8192, 328, 0, 0),
				new ShapeCalculationData(24578, 327, 329, 0),
				new ShapeCalculationData(24578, 1031, 329, 0),
				new ShapeCalculationData(8192, 329, 0, 0),
				new ShapeCalculationData(24578, 328, 1035, 0),
				new ShapeCalculationData(8194, 328, 21600, 0),
				new ShapeCalculationData(8194, 1035, 21600, 0),
				new ShapeCalculationData(8194, 329, 21600, 0)
			};
		}

		static ShapeCurvedConnector5Shape2003()
		{
			// Only the first and last points are literal grid corners. The other coordinates run
			// from marker to marker+13, matching the fourteen calculation entries.
			mso_sptConnectorCurveExtraLongVert = new System.Drawing.Point[13]
			{
				new System.Drawing.Point(0, 0),
				new System.Drawing.Point(int.MinValue, 0),
				new System.Drawing.Point(-2147483647, -2147483646),
				new System.Drawing.Point(-2147483647, -2147483645),
				new System.Drawing.Point(-2147483647, -2147483644),
				new System.Drawing.Point(-2147483643, -2147483642),
				new System.Drawing.Point(-2147483641, -2147483642),
				new System.Drawing.Point(-2147483640, -2147483642),
				new System.Drawing.Point(-2147483639, -2147483638),
				new System.Drawing.Point(-2147483639, -2147483637),
				new System.Drawing.Point(-2147483639, -2147483636),
				new System.Drawing.Point(-2147483635, 21600),
				new System.Drawing.Point(21600, 21600)
			};
			mso_sptConnectorCurveExtraLongSegm = new ushort[2]
			{
				8196,
				32768
			};
			// The table is built through the helper and stored in a static readonly field, so it
			// is created once for the type and never rebuilt per draw.
			mso_sptConnectorCurveExtraLongCalc = CreateConnectorCurveExtraLongCalc();
			mso_sptEmptyConnectionPoints = new System.Drawing.Point[0];
		}
	}
}
