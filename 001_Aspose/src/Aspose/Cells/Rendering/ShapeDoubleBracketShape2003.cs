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

    /// <summary>
    /// Drawing a bracket 2003 style.
    /// </summary>
	internal class ShapeDoubleBracketShape2003 : BaseShape
	{
		internal const int marker = -2147483648;

		private int[] mso_sptDefault3600 = new int[1]{3600};
		internal ShapeDoubleBracketShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

        /// <summary>
        /// Implements a bracket graph.
        /// </summary>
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
				mso_sptDefault3600 = new int[1]{num5};
			}
            else
            {
                mso_sptDefault3600 = new int[1] { 1800 };
            }
			AutoShapeImp imp = new AutoShapeImp(mso_sptBracketPairVert, mso_sptBracketPairSegm, mso_sptBracketPairCalc, mso_sptDefault3600, mso_sptBracketPairTextRect, 21600, 21600, -2147483648, -2147483648, mso_sptStandardConnectionPoints);
			if (_shape.Fill.IsFillFormat)
			{
                _shape.Fill.FillColor = Color.White;
			}
			AutoShape shape = new AutoShape(AutoShapeType2003.DoubleBracket, num, num2, num3, num4, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, imp);
            shape.Rotation = _shape.Rotation;
            shape.Draw(_graphics, _shape, r);
			DrawText();
            _graphics.Restore(gs);
        }

		private static readonly Point[] mso_sptBracketPairVert = new Point[17]
		{
			new Point(-2147483648, 0),
			new Point(0, -2147483647),
			new Point(0, -2147483646),
			new Point(-2147483648, 21600),
			new Point(-2147483645, 21600),
			new Point(21600, -2147483646),
			new Point(21600, -2147483647),
			new Point(-2147483645, 0),
			new Point(-2147483648, 0),
			new Point(-2147483648, 0),
			new Point(0, -2147483647),
			new Point(0, -2147483646),
			new Point(-2147483648, 21600),
			new Point(-2147483645, 21600),
			new Point(21600, -2147483646),
			new Point(21600, -2147483647),
			new Point(-2147483645, 0)
		};

		private static readonly ushort[] mso_sptBracketPairSegm = new ushort[18]
		{
			42753,
			1,
			43009,
			1,
			42753,
			1,
			43009,
			1,
			24576,
			33044,
			42753,
			1,
			43009,
			32768,
			42753,
			1,
			43009,
			32768
		};

		private static readonly Point[] mso_sptStandardConnectionPoints = new Point[4]
		{
			new Point(10800, 0),
			new Point(0, 10800),
			new Point(10800, 21600),
			new Point(21600, 10800)
		};

		private static readonly ShapeCalculationData[] mso_sptBracketPairCalc = new ShapeCalculationData[16]
		{
			new ShapeCalculationData(24576, 320, 327, 0),
			new ShapeCalculationData(24576, 321, 327, 0),
			new ShapeCalculationData(40960, 323, 0, 327),
			new ShapeCalculationData(40960, 322, 0, 327),
			new ShapeCalculationData(8322, 327, 0, 450),
			new ShapeCalculationData(8192, 1028, 0, 10800),
			new ShapeCalculationData(32768, 0, 0, 327),
			new ShapeCalculationData(40960, 1030, 0, 1029),
			new ShapeCalculationData(40960, 320, 0, 1031),
			new ShapeCalculationData(40960, 321, 0, 1031),
			new ShapeCalculationData(24576, 322, 1031, 0),
			new ShapeCalculationData(24576, 323, 1031, 0),
			new ShapeCalculationData(40960, 320, 0, 1029),
			new ShapeCalculationData(40960, 321, 0, 1029),
			new ShapeCalculationData(24576, 322, 1029, 0),
			new ShapeCalculationData(24576, 323, 1029, 0)
		};

		private static readonly Rect[] mso_sptBracketPairTextRect = new Rect[1]
		{
			new Rect(new Point(-2147483640, -2147483639), new Point(-2147483638, -2147483637))
		};
	}
}
