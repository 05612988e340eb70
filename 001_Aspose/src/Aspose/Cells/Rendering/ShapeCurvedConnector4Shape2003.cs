/*
 * Draws a longer curved connector from a ten-point outline on a 21600 grid through AutoShape,
 * placed at the shape's truncated X, Y, Width and Height. Adjust values with IDs 327 and 328 are
 * collected and passed as the defaults that go with a ten-entry calculation table. Colours,
 * weight, rotation and flips come from the shape.
 */
namespace Aspose.Cells.Rendering
{
	internal class ShapeCurvedConnector4Shape2003 : BaseShape
	{
		internal const int marker = int.MinValue;

		private static readonly System.Drawing.Point[] mso_sptConnectorCurveLongVert;

		private static readonly ushort[] mso_sptConnectorCurveLongSegm;

		private static readonly ShapeCalculationData[] mso_sptConnectorCurveLongCalc;

		private static readonly System.Drawing.Point[] mso_sptEmptyConnectionPoints;

		/// <summary>
		/// Both defaults start at 0, not at the 10800 used by the elbow connectors. A draw with no
		/// adjust entries passes this array, or one left by an earlier call, unchanged.
		/// </summary>
		private int[] mso_sptConnectorCurveLongDefault = new int[2];

		internal ShapeCurvedConnector4Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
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
			// When the list is non-empty, an ID that is absent becomes 0 and a repeated ID keeps
			// its last value. Each entry must cast to AgdShape.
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
				}
				mso_sptConnectorCurveLongDefault = new int[2]
				{
					num5,
					num6
				};
			}
			AutoShapeImp autoShape_IMP = new AutoShapeImp(mso_sptConnectorCurveLongVert, mso_sptConnectorCurveLongSegm, mso_sptConnectorCurveLongCalc, mso_sptConnectorCurveLongDefault, null, 21600, 21600, int.MinValue, int.MinValue, mso_sptEmptyConnectionPoints);
			AutoShape autoShape = new AutoShape(AutoShapeType2003.ConnectorCurveLong, num, num2, num3, num4, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShape_IMP);
			autoShape.Rotation = _shape.Rotation;
			autoShape.FlipHorizontal = _shape.IsHorizonalFlipped;
			autoShape.FlipVertical = _shape.IsVerticalFlipped;
			autoShape.Draw(_graphics, _shape, destRect);
		}

		static ShapeCurvedConnector4Shape2003()
		{
			// Only the first and last points are literal grid corners. The other coordinates run
			// from marker to marker+9, and the calculation table below has ten entries.
			mso_sptConnectorCurveLongVert = new System.Drawing.Point[10]
			{
				new System.Drawing.Point(0, 0),
				new System.Drawing.Point(int.MinValue, 0),
				new System.Drawing.Point(-2147483647, -2147483646),
				new System.Drawing.Point(-2147483647, -2147483645),
				new System.Drawing.Point(-2147483647, -2147483644),
				new System.Drawing.Point(-2147483643, -2147483642),
				new System.Drawing.Point(-2147483641, -2147483642),
				new System.Drawing.Point(-2147483640, -2147483642),
				new System.Drawing.Point(21600, -2147483639),
				new System.Drawing.Point(21600, 21600)
			};
			mso_sptConnectorCurveLongSegm = new ushort[2]
			{
				8195,
				32768
			};
			mso_sptConnectorCurveLongCalc = new ShapeCalculationData[10]
			{
				new ShapeCalculationData(8193, 327, 1, 2),
				new ShapeCalculationData(8192, 327, 0, 0),
				new ShapeCalculationData(8193, 328, 1, 4),
				new ShapeCalculationData(8193, 328, 1, 2),
				new ShapeCalculationData(8193, 328, 3, 4),
				new ShapeCalculationData(24578, 327, 1031, 0),
				new ShapeCalculationData(8192, 328, 0, 0),
				new ShapeCalculationData(8194, 327, 21600, 0),
				new ShapeCalculationData(8194, 1031, 21600, 0),
				new ShapeCalculationData(8194, 328, 21600, 0)
			};
			mso_sptEmptyConnectionPoints = new System.Drawing.Point[0];
		}
	}
}
