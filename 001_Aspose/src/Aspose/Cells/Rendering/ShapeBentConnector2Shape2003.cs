/*
 * Draws an elbow connector by passing a fixed three-point outline on a 21600 by 21600 grid to
 * AutoShape. AutoShape draws it into a box at the origin whose width and height are the shape's
 * own, truncated to whole units. The shape's line colour and weight, fill colour, rotation and
 * flip flags are copied onto the AutoShape before it draws.
 */
namespace Aspose.Cells.Rendering
{
	internal class ShapeBentConnector2Shape2003 : BaseShape
	{
		internal const int marker = int.MinValue;

		private static readonly System.Drawing.Point[] mso_sptConnectorElbowShortVert;

		private static readonly ushort[] mso_sptConnectorElbowShortSegm;

		private static readonly System.Drawing.Point[] mso_sptEmptyConnectionPoints;

		internal ShapeBentConnector2Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			int num = 0;
			int num2 = 0;
			int num3 = (int)_shape.Width;
			int num4 = (int)_shape.Height;
			System.Drawing.RectangleF destRect = new System.Drawing.RectangleF(num, num2, num3, num4);
			System.Collections.ArrayList adjustValues = _shape.Geometry.AdjustValues;
			AutoShapeImp autoShape_IMP = new AutoShapeImp(mso_sptConnectorElbowShortVert, mso_sptConnectorElbowShortSegm, null, null, null, 21600, 21600, int.MinValue, int.MinValue, mso_sptEmptyConnectionPoints);
			AutoShape value = new AutoShape(AutoShapeType2003.ConnectorElbowShort, num, num2, num3, num4, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShape_IMP);
			value.Rotation = _shape.Rotation;
			value.FlipHorizontal = _shape.IsHorizonalFlipped;
			value.FlipVertical = _shape.IsVerticalFlipped;
			value.Draw(_graphics, _shape, destRect);
		}

		/// <summary>
		/// The outline runs from the grid's top-left to its top-right and then down to its
		/// bottom-right. No calculation table and no adjust defaults go with it, unlike the other
		/// connectors here.
		/// </summary>
		static ShapeBentConnector2Shape2003()
		{
			mso_sptConnectorElbowShortVert = new System.Drawing.Point[3]
			{
				new System.Drawing.Point(0, 0),
				new System.Drawing.Point(21600, 0),
				new System.Drawing.Point(21600, 21600)
			};
			mso_sptConnectorElbowShortSegm = new ushort[2]
			{
				2,
				32768
			};
			mso_sptEmptyConnectionPoints = new System.Drawing.Point[0];
		}
	}
}
