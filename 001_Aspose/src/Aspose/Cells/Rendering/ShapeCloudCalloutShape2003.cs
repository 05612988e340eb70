/*
 * Draws a cloud-shaped callout by passing fixed geometry tables to AutoShapeImp and letting
 * AutoShape render them inside the shape's bounds. DrawShapeGraph saves the graphics state and
 * turns on anti-aliasing. It reads up to two adjust values from the shape's geometry into the
 * instance array of defaults, then builds the AutoShapeImp from the static vertex, segment,
 * formula, text-rectangle and connection-point tables in a 21600 by 21600 space. The AutoShape is
 * drawn with the shape's rotation, line and fill colour, the text is drawn next, and only then is
 * the saved state restored, so DrawText still runs under anti-aliasing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    class ShapeCloudCalloutShape2003 : BaseShape
    {
        /// <summary>
        /// Pair of adjust values handed to AutoShapeImp. It is an instance field, replaced only
        /// when the shape has adjust values, so a call without them reuses what an earlier call on
        /// the same instance stored. On a fresh instance it holds 1350 and 25920.
        /// </summary>
        private int[] mso_sptCloudCalloutDefault = new int[] { 1350, 25920 };

        #region ++Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ShapeCloudCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		    
		}

		#endregion


		/// <summary>
		/// Draws shape's gaph.
		/// </summary>
		internal override void DrawShapeGraph()
		{
			// Position and size are truncated to whole numbers, so a shape at X 10.7 with width
			// 20.9 is drawn from 10 with width 20.
			int left = (int)_shape.X;
			int top = (int)_shape.Y;
			int width = (int)_shape.Width;
			int height = (int)_shape.Height;

			RectangleF rect = new RectangleF(left, top, width, height);
				
			// The state saved here is restored at the end of the method, after the text is drawn,
			// so the anti-aliasing set below does not leak to later drawing.
			GraphicsState preS = _graphics.Save();				
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

			// Fallbacks match the field's initial contents, so a shape with no usable adjust value
			// renders the same as one with none at all.
			int x1 = 1350;
			int y1 = 25920;
		
			// With no adjust values this block is skipped and the field keeps whatever pair it
			// already holds.
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				switch (_shape.Geometry.AdjustValues.Count)
				{
					// Two values in any other ID pairing match no branch, leaving x1 and y1 at the
					// 1350 and 25920 fallbacks. The same holds for a single value
					// whose ID is neither adjust ID.
					case 2:
						// IDs are matched by position: the AdjustValue1 entry must come first and
						// the partner second, so the same two IDs in reverse order fall through to
						// the fallbacks.
						if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue1 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == (int)MsoShapeParameters.AdjustValue2)
						{
							// Convert.ToInt32 throws if a stored value cannot be represented as an
							// int.
							x1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
							y1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
						}
						else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue1 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == (int)MsoShapeParameters.ScaleY)
						{
							x1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
							y1 = 25920;
						}
						else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue2 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == (int)MsoShapeParameters.ScaleY)
						{
							x1 = 1350;
							// In this pairing the first entry carries AdjustValue2, so y1 is read
							// from index 0 and the ScaleY entry at index 1 is ignored.
							y1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						}
						break;
					case 1:
						// A lone value sets only its own coordinate. For example, a single
						// AdjustValue1 of 4000 gives x1 = 4000 and y1 = 25920.
						if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue1)
						{
							x1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
							y1 = 25920;
						}
						else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue2)
						{
							x1 = 1350;
							y1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						}
						break;
					default:
						x1 = 1350;
						y1 = 25920;
						break;
				}
                // Stores the chosen pair so that AutoShapeImp below, and any later call on this
                // instance, sees it.
                mso_sptCloudCalloutDefault = new int[] { x1, y1 };
			}							

			// Both 21600 arguments give the coordinate space in which every vertex, formula and
			// text-rectangle number of this class is expressed. The two marker arguments pass
			// int.MinValue.
			AutoShapeImp autoShapeImpWrap = new AutoShapeImp(mso_sptCloudCalloutVert, mso_sptCloudCalloutSegm, mso_sptCloudCalloutCalc,
				mso_sptCloudCalloutDefault, mso_sptCloudCalloutTextRect, 21600, 21600, marker, marker, mso_sptCloudCalloutConnectionPoints);

			// When the fill reports IsFillFormat, the shape's own FillColor is overwritten with
			// white before it is read for the AutoShape, so this change stays on the shape after
			// drawing.
			if (_shape.Fill.IsFillFormat) _shape.Fill.FillColor = Color.White;
			AutoShape autoShape = new AutoShape(AutoShapeType2003.CloudCallout, left, top, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor , autoShapeImpWrap);

			// Rotation is copied because the AutoShape is built without it.
			autoShape.Rotation = _shape.Rotation;
			autoShape.Draw(_graphics, _shape, rect);

			// Runs before Restore, so the text is still drawn with anti-aliasing on.
			DrawText();

			_graphics.Restore(preS);
		}
        /// <summary>
        /// Equals int.MinValue.
        /// </summary>
        internal const int marker = -2147483648;
		/// <summary>
		/// Outline points in the 21600 by 21600 space. The first run of points begins and ends at
		/// (1930, 7160), and the later groups of four restart at points already on that run.
		/// </summary>
		private static readonly Point[] mso_sptCloudCalloutVert = new Point[]
			{
				new Point(1930, 7160), new Point(1530, 4490), new Point(3400, 1970), new Point(5270, 1970), new Point(5860, 1950), new Point(6470, 2210), new Point(6970, 2600),
				new Point(7450, 1390), new Point(8340, 650), new Point(9340, 650), new Point(10004, 690), new Point(10710, 1050), new Point(11210, 1700), new Point(11570, 630),
				new Point(12330, 0), new Point(13150, 0), new Point(13840, 0), new Point(14470, 460), new Point(14870, 1160), new Point(15330, 440), new Point(16020, 0),
				new Point(16740, 0), new Point(17910, 0), new Point(18900, 1130), new Point(19110, 2710), new Point(20240, 3150), new Point(21060, 4580), new Point(21060, 6220),
				new Point(21060, 6720), new Point(21000, 7200), new Point(20830, 7660), new Point(21310, 8460), new Point(21600, 9450), new Point(21600, 10460), new Point(21600, 12750),
				new Point(20310, 14680), new Point(18650, 15010), new Point(18650, 17200), new Point(17370, 18920), new Point(15770, 18920), new Point(15220, 18920),
				new Point(14700, 18710), new Point(14240, 18310), new Point(13820, 20240), new Point(12490, 21600), new Point(11000, 21600), new Point(9890, 21600),
				new Point(8840, 20790), new Point(8210, 19510), new Point(7620, 20000), new Point(7930, 20290), new Point(6240, 20290), new Point(4850, 20290),
				new Point(3570, 19280), new Point(2900, 17640), new Point(1300, 17600), new Point(480, 16300), new Point(480, 14660), new Point(480, 13900), new Point(690, 13210),
				new Point(1070, 12640), new Point(380, 12160), new Point(0, 11210), new Point(0, 10120), new Point(0, 8590), new Point(840, 7330), new Point(1930, 7160),
				new Point(1930, 7160), new Point(1950, 7410), new Point(2040, 7690), new Point(2090, 7920), new Point(6970, 2600), new Point(7200, 2790), new Point(7480, 3050), new Point(7670, 3310),
				new Point(11210, 1700), new Point(11130, 1910), new Point(11080, 2160), new Point(11030, 2400), new Point(14870, 1160), new Point(14720, 1400), new Point(14640, 1720), new Point(14540, 2010),
				new Point(19110, 2710), new Point(19130, 2890), new Point(19230, 3290), new Point(19190, 3380), new Point(20830, 7660), new Point(20660, 8170), new Point(20430, 8620),
				new Point(20110, 8990), new Point(18660, 15010), new Point(18740, 14200), new Point(18280, 12200), new Point(17000, 11450), new Point(14240, 18310), new Point(14320, 17980),
				new Point(14350, 17680), new Point(14370, 17360), new Point(8220, 19510), new Point(8060, 19250), new Point(7960, 18950), new Point(7860, 18640), new Point(2900, 17640),
				new Point(3090, 17600), new Point(3280, 17540), new Point(3460, 17450), new Point(1070, 12640), new Point(1400, 12900), new Point(1780, 13130), new Point(2330, 13040),
				new Point(marker, -2147483647), new Point(-2147483646, -2147483645), new Point(-2147483644, -2147483643), new Point(-2147483642, -2147483641), new Point(-2147483640, -2147483639), new Point(-2147483638, -2147483637)
			};

		/// <summary>
		/// Segment codes read by AutoShapeImp alongside the vertex table. They are used as given
		/// and not interpreted in this class.
		/// </summary>
		private static readonly ushort[] mso_sptCloudCalloutSegm = new ushort[]
			{
				0x2016, 0x6000, 0x8000, 0x2001, 0x8000, 0x2001, 0x8000, 0x2001, 0x8000, 0x2001, 0x8000, 0x2001, 0x8000, 0x2001, 0x8000, 
				0x2001, 0x8000, 0x2001, 0x8000, 0x2001, 0x8000, 0x2001, 0x8000, 0x2001, 0x8000, 0xB502, 0x6000, 0x8000, 0xB502, 0x6000, 0x8000,
				0xB502, 0x6000, 0x8000
			};

		/// <summary>
		/// Four points lie on the edges of the 21600 space: top centre near y 1220, left near x 50,
		/// bottom centre and right centre.
		/// </summary>
		private static readonly Point[] mso_sptCloudCalloutConnectionPoints = new Point[]
			{
				new Point(10800, 1220), new Point(50, 10800), new Point(10800, 21600), new Point(21600, 10800), new Point(-2147483624, -2147483623)
			};

		/// <summary>
		/// Formula rows evaluated by AutoShapeImp. Several rows take AdjustValue1 or AdjustValue2
		/// as inputs, which is how the adjust pair chosen in DrawShapeGraph reaches the geometry.
		/// </summary>
		private static readonly ShapeCalculationData[] mso_sptCloudCalloutCalc = new ShapeCalculationData[]
			{
				new ShapeCalculationData((ushort)0x4000, (ushort)9000, (ushort)1036, (ushort)0),
				new ShapeCalculationData((ushort)0x4000, (ushort)9000, (ushort)1037, (ushort)0),
				new ShapeCalculationData((ushort)0x4000, (ushort)12600, (ushort)1036, (ushort)0),
				new ShapeCalculationData((ushort)0x4000, (ushort)12600, (ushort)1037, (ushort)0),
				new ShapeCalculationData((ushort)0x4000, (ushort)9600, (ushort)1038, (ushort)0),
				new ShapeCalculationData((ushort)0x4000, (ushort)9600, (ushort)1039, (ushort)0),
				new ShapeCalculationData((ushort)0x4000, (ushort)12000, (ushort)1038, (ushort)0),
				new ShapeCalculationData((ushort)0x4000, (ushort)12000, (ushort)1039, (ushort)0), 
				new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue1, 0, 600),
				new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue2, 0, 600),
				new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue1, 600, 0),
				new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue2, 600, 0), 
				new ShapeCalculationData((ushort)0xE00B, (ushort)1040, (ushort)1046, (ushort)1047),
				new ShapeCalculationData((ushort)0xE00C, (ushort)1040, (ushort)1046, (ushort)1047),
				new ShapeCalculationData((ushort)0xE00B, (ushort)1041, (ushort)1046, (ushort)1047),
				new ShapeCalculationData((ushort)0xE00C, (ushort)1041, (ushort)1046, (ushort)1047), 
				new ShapeCalculationData(8192, (ushort)1043, (ushort)12600, (ushort)0),
				new ShapeCalculationData(8192, (ushort)1042, (ushort)15600, (ushort)0),
				new ShapeCalculationData(8193, (ushort)1043, (ushort)2, (ushort)0),
				new ShapeCalculationData(8193, (ushort)1044, (ushort)1, (ushort)3),
				new ShapeCalculationData(8192, (ushort)1045, (ushort)0, (ushort)17400), 
				new ShapeCalculationData((ushort)0x6080, (ushort)1046, (ushort)1047, (ushort)0),
                new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue1, 0, 10800),
				new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue2, 0, 10800),
				new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue1, 0, 0),
                new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue2, 0, 0)
			};

		/// <summary>
		/// Text area inside the cloud, from (3000, 3320) to (17110, 17330) in the same 21600 space.
		/// </summary>
		private static readonly Rect[] mso_sptCloudCalloutTextRect = new Rect[]
			{
				new Rect(new Point(3000, 3320), new Point(17110, 17330))
			};
    }
}
