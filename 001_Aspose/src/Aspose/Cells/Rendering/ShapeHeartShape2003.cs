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
    /// Shape for heart style.
    /// </summary>
    internal class ShapeHeartShape2003 : BaseShape
    {
		internal const int marker = -2147483648;

		internal ShapeHeartShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{
		}
        /// <summary>
        /// Implements a heart graph.
        /// </summary>
        internal override void DrawShapeGraph()
        {
			int x = (int)_shape.X;
			int y = (int)_shape.Y;
			int width = (int)_shape.Width;
			int height = (int)_shape.Height;
            RectangleF r = new RectangleF(x, y, width, height);
            GraphicsState gs = _graphics.Save();
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, canoverrideSetValue: true);
			AutoShapeImp imp = new AutoShapeImp(mso_sptHeartVert, mso_sptHeartSegm, null, null, mso_sptHeartTextRect, 21615, 21602, -2147483648, -2147483648, mso_sptHeartConnectionPoints);
			if (_shape.Fill.IsFillFormat)
			{
                _shape.Fill.FillColor = Color.White;
			}
			AutoShape shape = new AutoShape(AutoShapeType2003.Heart, x, y, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, imp);
            shape.Rotation = _shape.Rotation;
            shape.Draw(_graphics, _shape, r);
            _graphics.Restore(gs);
        }

        private static readonly Point[] mso_sptHeartVert = new Point[]
        {
            new Point(10800, 21599),
            new Point(321, 6886),
            new Point(70, 6036),
            new Point(-9, 5766),
            new Point(-1, 5474),
            new Point(2, 5192),
            new Point(6, 4918),
            new Point(43, 4641),
            new Point(101, 4370),
            new Point(159, 4103),
            new Point(245, 3837),
            new Point(353, 3582),
            new Point(460, 3326),
            new Point(591, 3077),
            new Point(741, 2839),
            new Point(892, 2598),
            new Point(1066, 2369),
            new Point(1253, 2155),
            new Point(1443, 1938),
            new Point(1651, 1732),
            new Point(1874, 1543),
            new Point(2097, 1351),
            new Point(2337, 1174),
            new Point(2587, 1014),
            new Point(2839, 854),
            new Point(3106, 708),
            new Point(3380, 584),
            new Point(3656, 459),
            new Point(3945, 350),
            new Point(4237, 264),
            new Point(4533, 176),
            new Point(4838, 108),
            new Point(5144, 66),
            new Point(5454, 22),
            new Point(5771, 1),
            new Point(6086, 3),
            new Point(6407, 7),
            new Point(6731, 35),
            new Point(7048, 89),
            new Point(7374, 144),
            new Point(7700, 226),
            new Point(8015, 335),
            new Point(8344, 447),
            new Point(8667, 590),
            new Point(8972, 756),
            new Point(9297, 932),
            new Point(9613, 1135),
            new Point(9907, 1363),
            new Point(10224, 1609),
            new Point(10504, 1900),
            new Point(10802, 2169),
            new Point(11697, 1363),
            new Point(11971, 1116),
            new Point(12304, 934),
            new Point(12630, 756),
            new Point(12935, 590),
            new Point(13528, 450),
            new Point(13589, 335),
            new Point(13901, 226),
            new Point(14227, 144),
            new Point(14556, 89),
            new Point(14872, 35),
            new Point(15195, 7),
            new Point(15517, 3),
            new Point(15830, 0),
            new Point(16147, 22),
            new Point(16458, 66),
            new Point(16764, 109),
            new Point(17068, 177),
            new Point(17365, 264),
            new Point(17658, 349),
            new Point(17946, 458),
            new Point(18222, 584),
            new Point(18496, 708),
            new Point(18762, 854),
            new Point(19015, 1014),
            new Point(19264, 1172),
            new Point(19504, 1349),
            new Point(19730, 1543),
            new Point(19950, 1731),
            new Point(20158, 1937),
            new Point(20350, 2155),
            new Point(20536, 2369),
            new Point(20710, 2598),
            new Point(20861, 2839),
            new Point(21010, 3074),
            new Point(21143, 3323),
            new Point(21251, 3582),
            new Point(21357, 3835),
            new Point(21443, 4099),
            new Point(21502, 4370),
            new Point(21561, 4639),
            new Point(21595, 4916),
            new Point(21600, 5192),
            new Point(21606, 5474),
            new Point(21584, 5760),
            new Point(21532, 6036),
            new Point(21478, 6326),
            new Point(21366, 6603),
            new Point(21282, 6887),
            new Point(10802, 21602)
        };

		private static readonly ushort[] mso_sptHeartSegm = new ushort[7]
		{
			2,
			8208,
			1,
			8208,
			1,
			24576,
			32772
		};

		private static readonly Point[] mso_sptHeartConnectionPoints = new Point[4]
		{
			new Point(10800, 2180),
			new Point(3090, 10800),
			new Point(10800, 21600),
			new Point(18490, 10800)
		};

		private static readonly Rect[] mso_sptHeartTextRect = new Rect[1]
		{
            new Rect(new Point(5080, 2540), new Point(16520, 13550))
		};
	}
}
