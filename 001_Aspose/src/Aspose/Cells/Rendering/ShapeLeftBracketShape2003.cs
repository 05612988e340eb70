using System.Drawing;
using System.Drawing.Drawing2D;
#if NET7_0_OR_GREATER
using Aspose.Cells.Internal.Rendering;
#endif
#if NET30_OR_GREATER && !NETSTANDARD
#else
using Aspose.Cells.Internal.Rendering;
#endif

namespace Aspose.Cells.Rendering
{
    internal class ShapeLeftBracketShape2003 : BaseShape
    {
		internal const int marker = -2147483648;

		private int[] mso_sptDefault1800 = new int[1]{1800};
		internal ShapeLeftBracketShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{
		}
        internal override void DrawShapeGraph()
        {
			int num = (int)_shape.X;
			int num2 = (int)_shape.Y;
			int num3 = (int)_shape.Width;
			int num4 = (int)_shape.Height;
            RectangleF r = new RectangleF((float)num, (float)num2, (float)num3, (float)num4);
			GraphicsState gs = _graphics.Save();
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, canoverrideSetValue: true);
			int num5 = 0;
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				num5 = System.Convert.ToInt32(_shape.Geometry.AdjustValues[0].Value);
				mso_sptDefault1800 = new int[1]{num5};
            }
			else
			{
				mso_sptDefault1800 = new int[1]{1800};
			}
			AutoShapeImp imp = new AutoShapeImp(mso_sptLeftBracketVert, mso_sptBracketSegm, mso_sptBracketCalc, mso_sptDefault1800, mso_sptLeftBracketTextRect, 21600, 21600, -2147483648, -2147483648, mso_sptLeftBracketConnectionPoints);
			if (_shape.Fill.IsFillFormat)
			{
                _shape.Fill.FillColor = Color.White;
			}
			AutoShape shape = new AutoShape(AutoShapeType2003.LeftBracket, num, num2, num3, num4, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, imp);
            shape.Rotation = _shape.Rotation;
            shape.Draw(_graphics, _shape, r);
            _graphics.Restore(gs);
        }

        private static readonly Point[] mso_sptLeftBracketVert = new Point[17]
        {
            new Point(21600, 0),
            new Point(10800, 0),
            new Point(0, -2147483645),
            new Point(0, -2147483647),
            new Point(0, -2147483646),
            new Point(0, -2147483644),
            new Point(10800, 21600),
            new Point(21600, 21600),
            new Point(21600, 0),
            new Point(21600, 0),
            new Point(10800, 0),
            new Point(0, -2147483645),
            new Point(0, -2147483647),
            new Point(0, -2147483646),
            new Point(0, -2147483644),
            new Point(10800, 21600),
            new Point(21600, 21600)
        };

		private static readonly ushort[] mso_sptBracketSegm = new ushort[10]
		{
			8193,
			1,
			8193,
			1,
			24576,
			32788,
			8193,
			1,
			8193,
			32768
		};

		private static readonly Point[] mso_sptLeftBracketConnectionPoints = new Point[3]
		{
			new Point(21600, 0),
			new Point(0, 10800),
			new Point(21600, 21600)
		};

		private static readonly ShapeCalculationData[] mso_sptBracketCalc = new ShapeCalculationData[5]
		{
			new ShapeCalculationData(8193, 327, 1, 2),
			new ShapeCalculationData(8192, 327, 0, 0),
			new ShapeCalculationData(32768, 21600, 0, 327),
			new ShapeCalculationData(8192, 1024, 0, 0),
			new ShapeCalculationData(32768, 21600, 0, 1024)
		};

		private static readonly Rect[] mso_sptLeftBracketTextRect = new Rect[1]
		{
			new Rect(new Point(6350, -2147483645), new Point(21600, -2147483644))
		};
	}
}
