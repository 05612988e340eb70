/*
 * Draws a three-point line callout with a border and a vertical bar from fixed geometry tables in
 * a 0–21600 box. DrawShapeGraph merges up to six adjust values, IDs 327 to 332, from the shape's
 * geometry over built-in defaults. It builds an AutoShapeImp from them and the tables, then draws
 * it through an AutoShape at the shape's truncated bounds and rotation. Text is drawn last, and
 * the saved graphics state is restored at the end.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeLineCallout3BorderandAccentBarShape2003 : BaseShape
	{
		internal const int marker = -2147483648;

		/// <summary>
		/// After the five box vertices come three tail points using values counting up from
		/// int.MinValue. The last two vertices share an x value and span y 0 to y 21600.
		/// </summary>
		private static readonly Point[] mso_sptLineCallout3AccentBarVert = new Point[10]
		{
			new Point(0, 0),
			new Point(21600, 0),
			new Point(21600, 21600),
			new Point(0, 21600),
			new Point(0, 0),
			new Point(int.MinValue, -2147483647),
			new Point(-2147483646, -2147483645),
			new Point(-2147483644, -2147483643),
			new Point(-2147483644, 0),
			new Point(-2147483644, 21600)
		};

		/// <summary>
		/// The fourth code is 2 here, where the two-segment bar variant has 1, which matches the
		/// extra tail vertex in this array.
		/// </summary>
		private static readonly ushort[] mso_sptLineCallout3BorderandAccentBarSegm = new ushort[9] { 4, 24576, 32768, 2, 43520, 32768, 1, 43520, 32803 };

		private static readonly Point[] mso_sptLineCalloutConnectionPoints = new Point[5]
		{
			new Point(10800, 0),
			new Point(0, 10800),
			new Point(10800, 21600),
			new Point(21600, 10800),
			new Point(int.MinValue, -2147483647)
		};

		/// <summary>
		/// These entries reference IDs 327 to 334; this class reads 327 to 332 from the adjust
		/// list.
		/// </summary>
		private static readonly ShapeCalculationData[] mso_sptLineCalloutCalc = new ShapeCalculationData[8]
		{
			new ShapeCalculationData(8192, 327, 0, 0),
			new ShapeCalculationData(8192, 328, 0, 0),
			new ShapeCalculationData(8192, 329, 0, 0),
			new ShapeCalculationData(8192, 330, 0, 0),
			new ShapeCalculationData(8192, 331, 0, 0),
			new ShapeCalculationData(8192, 332, 0, 0),
			new ShapeCalculationData(8192, 333, 0, 0),
			new ShapeCalculationData(8192, 334, 0, 0)
		};

		private static readonly Rect[] mso_sptLineCallout1TextRect = new Rect[1]
		{
			new Rect(0, 0, 21600, 21600)
		};

		/// <summary>
		/// There are six defaults, two per tail point pair. A non-empty adjust list replaces this
		/// array, and an empty list leaves its contents untouched.
		/// </summary>
		private int[] mso_sptLineCallout3Default = new int[6] { -10080, 24300, -3600, 4050, -1800, 4050 };

		internal ShapeLineCallout3BorderandAccentBarShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			// Casting truncates fractional bounds toward zero, so a width of 99.9 becomes 99.
			int left = (int)_shape.X;
			int top = (int)_shape.Y;
			int width = (int)_shape.Width;
			int height = (int)_shape.Height;
			RectangleF rect = new RectangleF(left, top, width, height);
			// Saving first keeps the anti-alias setting from leaking into later drawing once
			// Restore runs.
			GraphicsState gstate = _graphics.Save();
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
			System.Collections.ArrayList adjustValues = _shape.Geometry.AdjustValues;
			// These locals mirror the field initializer, so any ID absent from the list keeps its
			// default.
			int adjust1 = -10080;
			int adjust2 = 24300;
			int adjust3 = -3600;
			int adjust4 = 4050;
			int adjust5 = -1800;
			int adjust6 = 4050;
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				// Each ID overrides one slot, and a repeated ID takes its last value. For example,
				// one item with ID 331 and value -2000 gives {-10080, 24300, -3600, 4050, -2000,
				// 4050}.
				foreach (AgdShape item in adjustValues)
				{
					if (item.ID == 327)
					{
						adjust1 = Convert.ToInt32(item.Value);
					}
					if (item.ID == 328)
					{
						adjust2 = Convert.ToInt32(item.Value);
					}
					if (item.ID == 329)
					{
						adjust3 = Convert.ToInt32(item.Value);
					}
					if (item.ID == 330)
					{
						adjust4 = Convert.ToInt32(item.Value);
					}
					if (item.ID == 331)
					{
						adjust5 = Convert.ToInt32(item.Value);
					}
					if (item.ID == 332)
					{
						adjust6 = Convert.ToInt32(item.Value);
					}
				}
				mso_sptLineCallout3Default = new int[6] { adjust1, adjust2, adjust3, adjust4, adjust5, adjust6 };
			}
			AutoShapeImp shape = new AutoShapeImp(mso_sptLineCallout3AccentBarVert, mso_sptLineCallout3BorderandAccentBarSegm, mso_sptLineCalloutCalc, mso_sptLineCallout3Default, mso_sptLineCallout1TextRect, 21600, 21600, -2147483648, -2147483648, mso_sptLineCalloutConnectionPoints);
			// The fill color is rewritten on the shape model before the AutoShape copies it.
			if (_shape.Fill.IsFillFormat)
			{
				_shape.Fill.FillColor = Color.White;
			}
			AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout3BorderandAccentBar, left, top, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, shape);
			autoShape.Rotation = _shape.Rotation;
			autoShape.Draw(_graphics, _shape, rect);
			// Text goes on top of the shape and before Restore, so it is drawn with anti-aliasing.
			DrawText();
			_graphics.Restore(gstate);
		}
	}
}
