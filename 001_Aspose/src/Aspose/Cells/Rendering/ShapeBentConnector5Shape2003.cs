/*
 * Draws a connector from a six-point outline on a 21600 grid through AutoShape, into a box at
 * (1,1) sized by the shape's truncated Width and Height. Adjust values with IDs 327, 328 and 329
 * are read from the shape's geometry. They are passed as the adjust defaults that go with a
 * three-entry calculation table. Line, fill, rotation and flip settings are copied from the shape
 * before drawing.
 */
namespace Aspose.Cells.Rendering
{
	internal class ShapeBentConnector5Shape2003 : BaseShape
	{
		internal const int marker = int.MinValue;

		private static readonly System.Drawing.Point[] mso_sptConnectorElbowExtraLongVert;

		private static readonly ushort[] mso_sptConnectorElbowExtraLongSegm;

		private static readonly ShapeCalculationData[] mso_sptConnectorElbowExtraLongCalc;

		private static readonly System.Drawing.Point[] mso_sptEmptyConnectionPoints;

		/// <summary>
		/// These are per-instance defaults of 10800 for each of the three adjusts. They are
		/// replaced only when the shape has adjust entries, so an empty list reuses whatever array
		/// is already held.
		/// </summary>
		private int[] mso_sptConnectorElbowExtraLongDefault = new int[3]
		{
			10800,
			10800,
			10800
		};

		internal ShapeBentConnector5Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			int num = 1;
			int num2 = 1;
			int num3 = (int)_shape.Width;
			int num4 = (int)_shape.Height;
			// The box is fixed before any adjust is read, and no adjust value moves it, unlike the
			// negative-adjust shift in the four-point elbow.
			System.Drawing.RectangleF destRect = new System.Drawing.RectangleF(num, num2, num3, num4);
			System.Collections.ArrayList adjustValues = _shape.Geometry.AdjustValues;
			int num5 = 10800;
			int num6 = 10800;
			int num7 = 10800;
			// Entries are matched by ID, not by position. A repeated ID keeps its last value, a
			// missing one keeps 10800, and an entry that is not an AgdShape makes the cast throw.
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
				mso_sptConnectorElbowExtraLongDefault = new int[3]
				{
					num5,
					num6,
					num7
				};
			}
			AutoShapeImp autoShape_IMP = new AutoShapeImp(mso_sptConnectorElbowExtraLongVert, mso_sptConnectorElbowExtraLongSegm, mso_sptConnectorElbowExtraLongCalc, mso_sptConnectorElbowExtraLongDefault, null, 21600, 21600, int.MinValue, int.MinValue, mso_sptEmptyConnectionPoints);
			AutoShape autoShape = new AutoShape(AutoShapeType2003.ConnectorElbowExtraLong, num, num2, num3, num4, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShape_IMP);
			autoShape.Rotation = _shape.Rotation;
			autoShape.FlipHorizontal = _shape.IsHorizonalFlipped;
			autoShape.FlipVertical = _shape.IsVerticalFlipped;
			autoShape.Draw(_graphics, _shape, destRect);
		}

		static ShapeBentConnector5Shape2003()
		{
			// Three coordinates are marker-based (marker, marker+1 and marker+2) instead of grid
			// values. The calculation table built below has three entries, for IDs 327 to 329.
			mso_sptConnectorElbowExtraLongVert = new System.Drawing.Point[6]
			{
				new System.Drawing.Point(0, 0),
				new System.Drawing.Point(int.MinValue, 0),
				new System.Drawing.Point(int.MinValue, -2147483647),
				new System.Drawing.Point(-2147483646, -2147483647),
				new System.Drawing.Point(-2147483646, 21600),
				new System.Drawing.Point(21600, 21600)
			};
			mso_sptConnectorElbowExtraLongSegm = new ushort[2]
			{
				5,
				32768
			};
			mso_sptConnectorElbowExtraLongCalc = new ShapeCalculationData[3]
			{
				new ShapeCalculationData(8192, 327, 0, 0),
				new ShapeCalculationData(8192, 328, 0, 0),
				new ShapeCalculationData(8192, 329, 0, 0)
			};
			mso_sptEmptyConnectionPoints = new System.Drawing.Point[0];
		}
	}
}
