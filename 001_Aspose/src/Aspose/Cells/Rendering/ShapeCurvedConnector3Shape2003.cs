/*
 * Draws a curved connector from a seven-point outline on a 21600 grid through AutoShape, into a
 * box at the shape's truncated X, Y, Width and Height. A single adjust value is read and stored as
 * the one default that goes with a four-entry calculation table. The shape's colours, weight,
 * rotation and flips are copied onto the AutoShape before it draws.
 */
namespace Aspose.Cells.Rendering
{
	internal class ShapeCurvedConnector3Shape2003 : BaseShape
	{
		internal const int marker = int.MinValue;

		private static readonly System.Drawing.Point[] mso_sptConnectorCurveVert;

		private static readonly ushort[] mso_sptConnectorCurveSegm;

		private static readonly ShapeCalculationData[] mso_sptConnectorCurveCalc;

		private static readonly System.Drawing.Point[] mso_sptEmptyConnectionPoints;

		/// <summary>
		/// This is a one-element default array that starts at 0. Unlike the other connectors, it is
		/// rebuilt on every draw.
		/// </summary>
		private int[] mso_sptDefault0 = new int[1];

		internal ShapeCurvedConnector3Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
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
			int num5 = 0;
			System.Collections.ArrayList adjustValues = _shape.Geometry.AdjustValues;
			// Only the first adjust entry is checked, and its value is used only if its ID is 327.
			// An ID 327 later in the list is ignored, and an empty list or a different first ID
			// gives 0.
			if (adjustValues.Count > 0)
			{
				if (((AgdShape)adjustValues[0]).ID == 327)
				{
					num5 = System.Convert.ToInt32(((AgdShape)adjustValues[0]).Value);
				}
				else
				{
					num5 = 0;
				}
			}
			else
			{
				num5 = 0;
			}
			mso_sptDefault0 = new int[1]
			{
				num5
			};
			AutoShapeImp autoShape_IMP = new AutoShapeImp(mso_sptConnectorCurveVert, mso_sptConnectorCurveSegm, mso_sptConnectorCurveCalc, mso_sptDefault0, null, 21600, 21600, int.MinValue, int.MinValue, mso_sptEmptyConnectionPoints);
			AutoShape autoShape = new AutoShape(AutoShapeType2003.ConnectorCurve, num, num2, num3, num4, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShape_IMP);
			autoShape.Rotation = _shape.Rotation;
			autoShape.FlipHorizontal = _shape.IsHorizonalFlipped;
			autoShape.FlipVertical = _shape.IsVerticalFlipped;
			autoShape.Draw(_graphics, _shape, destRect);
		}

		static ShapeCurvedConnector3Shape2003()
		{
			// Points two to six use coordinates from marker to marker+2 instead of grid values,
			// and the ends are the grid's top-left and bottom-right.
			mso_sptConnectorCurveVert = new System.Drawing.Point[7]
			{
				new System.Drawing.Point(0, 0),
				new System.Drawing.Point(int.MinValue, 0),
				new System.Drawing.Point(-2147483647, 5400),
				new System.Drawing.Point(-2147483647, 10800),
				new System.Drawing.Point(-2147483647, 16200),
				new System.Drawing.Point(-2147483646, 21600),
				new System.Drawing.Point(21600, 21600)
			};
			mso_sptConnectorCurveSegm = new ushort[2]
			{
				8194,
				32768
			};
			mso_sptConnectorCurveCalc = new ShapeCalculationData[4]
			{
				new ShapeCalculationData(8193, 327, 1, 2),
				new ShapeCalculationData(8192, 327, 0, 0),
				new ShapeCalculationData(8193, 1027, 1, 2),
				new ShapeCalculationData(8192, 327, 21600, 0)
			};
			mso_sptEmptyConnectionPoints = new System.Drawing.Point[0];
		}
	}
}
