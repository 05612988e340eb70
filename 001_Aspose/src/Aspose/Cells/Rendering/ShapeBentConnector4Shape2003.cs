/*
 * Draws an elbow connector from a five-point outline on a 21600 grid through AutoShape, after
 * reading adjust values with IDs 327 and 328 from the shape's geometry. Those values become the
 * adjust defaults that go with the calculation table into AutoShapeImp. The first value can also
 * shift the drawing box. Colours, weight, rotation and flips are copied from the shape as in the
 * other connectors.
 */
namespace Aspose.Cells.Rendering
{
	internal class ShapeBentConnector4Shape2003 : BaseShape
	{
		internal const int marker = int.MinValue;

		private static readonly System.Drawing.Point[] mso_sptConnectorElbowLongVert;

		private static readonly ushort[] mso_sptConnectorElbowLongSegm;

		private static readonly ShapeCalculationData[] mso_sptConnectorElbowLongCalc;

		private static readonly System.Drawing.Point[] mso_sptEmptyConnectionPoints;

		/// <summary>
		/// These are per-instance adjust defaults of 10800 each, half the grid. Each draw with a
		/// non-empty adjust list replaces them. When the list is empty, the array from construction
		/// or from an earlier call is passed unchanged.
		/// </summary>
		private int[] mso_sptConnectorElbowLongDefault = new int[2]
		{
			10800,
			10800
		};

		internal ShapeBentConnector4Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			int num = 1;
			int num2 = 1;
			int num3 = (int)_shape.Width;
			int num4 = (int)_shape.Height;
			System.Collections.ArrayList adjustValues = _shape.Geometry.AdjustValues;
			int num5 = 10800;
			int num6 = 10800;
			// A later entry with the same ID overwrites an earlier one, and an ID that never
			// appears keeps 10800. Each entry must be an AgdShape, or the foreach cast throws.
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
				mso_sptConnectorElbowLongDefault = new int[2]
				{
					num5,
					num6
				};
			}
			AutoShapeImp autoShape_IMP = new AutoShapeImp(mso_sptConnectorElbowLongVert, mso_sptConnectorElbowLongSegm, mso_sptConnectorElbowLongCalc, mso_sptConnectorElbowLongDefault, null, 21600, 21600, int.MinValue, int.MinValue, mso_sptEmptyConnectionPoints);
			AutoShape autoShape = new AutoShape(AutoShapeType2003.ConnectorElbowLong, num, num2, num3, num4, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShape_IMP);
			autoShape.Rotation = _shape.Rotation;
			autoShape.FlipHorizontal = _shape.IsHorizonalFlipped;
			autoShape.FlipVertical = _shape.IsVerticalFlipped;
			float num7 = 0f;
			// A negative first adjust on a shape that is not horizontally flipped moves the box
			// right by that fraction of the width. For example, width 200 and -5400 give 200 *
			// 5400/21600 = 50. Otherwise X stays 0, while Y and the AutoShape origin use 1.
			if (!_shape.IsHorizonalFlipped && 0 > num5)
			{
				num7 = (float)(-num3) * ((float)num5 / 21600f);
			}
			System.Drawing.RectangleF destRect = new System.Drawing.RectangleF(num7, num2, num3, num4);
			autoShape.Draw(_graphics, _shape, destRect);
		}

		static ShapeBentConnector4Shape2003()
		{
			// Two coordinates are marker and marker+1 rather than grid values, and the calculation
			// table next to them has two entries, for IDs 327 and 328.
			mso_sptConnectorElbowLongVert = new System.Drawing.Point[5]
			{
				new System.Drawing.Point(0, 0),
				new System.Drawing.Point(int.MinValue, 0),
				new System.Drawing.Point(int.MinValue, -2147483647),
				new System.Drawing.Point(21600, -2147483647),
				new System.Drawing.Point(21600, 21600)
			};
			mso_sptConnectorElbowLongSegm = new ushort[2]
			{
				4,
				32768
			};
			mso_sptEmptyConnectionPoints = new System.Drawing.Point[0];
			mso_sptConnectorElbowLongCalc = new ShapeCalculationData[2]
			{
				new ShapeCalculationData(8192, 327, 0, 0),
				new ShapeCalculationData(8192, 328, 0, 0)
			};
		}
	}
}
