/*
 * Draws a short curved connector: a fixed four-point outline on a 21600 grid goes to AutoShape
 * with no calculation table and no adjust values. The box sits at the shape's own X and Y,
 * truncated to whole units, not at the origin the elbow connectors use. The shape's colours,
 * weight, rotation and flips are copied over before drawing.
 */
namespace Aspose.Cells.Rendering
{
	internal class ShapeCurvedConnector2Shape2003 : BaseShape
	{
		internal const int marker = int.MinValue;

		private static readonly System.Drawing.Point[] mso_sptConnectorCurveShortVert;

		private static readonly ushort[] mso_sptConnectorCurveShortSegm;

		private static readonly System.Drawing.Point[] mso_sptEmptyConnectionPoints;

		internal ShapeCurvedConnector2Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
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
			AutoShapeImp autoShape_IMP = new AutoShapeImp(mso_sptConnectorCurveShortVert, mso_sptConnectorCurveShortSegm, null, null, null, 21600, 21600, int.MinValue, int.MinValue, mso_sptEmptyConnectionPoints);
			AutoShape autoShape = new AutoShape(AutoShapeType2003.ConnectorCurveShort, num, num2, num3, num4, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShape_IMP);
			autoShape.Rotation = _shape.Rotation;
			autoShape.FlipHorizontal = _shape.IsHorizonalFlipped;
			autoShape.FlipVertical = _shape.IsVerticalFlipped;
			autoShape.Draw(_graphics, _shape, destRect);
		}

		static ShapeCurvedConnector2Shape2003()
		{
			// All four points are literal grid values, from top-left through (10800,0) and
			// (21600,10800) to bottom-right. The only shape-dependent input is therefore the box.
			mso_sptConnectorCurveShortVert = new System.Drawing.Point[4]
			{
				new System.Drawing.Point(0, 0),
				new System.Drawing.Point(10800, 0),
				new System.Drawing.Point(21600, 10800),
				new System.Drawing.Point(21600, 21600)
			};
			mso_sptConnectorCurveShortSegm = new ushort[2]
			{
				8193,
				32768
			};
			mso_sptEmptyConnectionPoints = new System.Drawing.Point[0];
		}
	}
}
