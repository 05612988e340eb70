/*
 * Draws a three-point line callout without a border from fixed geometry tables in a 0–21600 box.
 * DrawShapeGraph merges up to six adjust values, IDs 327 to 332, from the shape's geometry over
 * built-in defaults and passes them with the tables to an AutoShapeImp. An AutoShape draws that at
 * the shape's truncated bounds and rotation, and the text is then drawn before the saved graphics
 * state is restored.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeLineCalloutNoBorder3Shape2003 : BaseShape
	{
		internal const int marker = -2147483648;

		/// <summary>
		/// After the five box vertices come three tail vertices using values counting up from
		/// int.MinValue, one more than the two-segment variants.
		/// </summary>
		private static readonly Point[] mso_sptLineCallout3Vert = new Point[8]
		{
			new Point(0, 0),
			new Point(21600, 0),
			new Point(21600, 21600),
			new Point(0, 21600),
			new Point(0, 0),
			new Point(int.MinValue, -2147483647),
			new Point(-2147483646, -2147483645),
			new Point(-2147483644, -2147483643)
		};

		/// <summary>
		/// This array matches the no-border one-segment table except for its fourth entry, 2
		/// instead of 1, in step with the extra tail vertex.
		/// </summary>
		private static readonly ushort[] mso_sptLineCallout3NoBorderSegm = new ushort[6] { 4, 24576, 32784, 2, 43520, 32768 };

		private static readonly Point[] mso_sptLineCalloutConnectionPoints = new Point[5]
		{
			new Point(10800, 0),
			new Point(0, 10800),
			new Point(10800, 21600),
			new Point(21600, 10800),
			new Point(int.MinValue, -2147483647)
		};

		/// <summary>
		/// These entries reference IDs 327 to 334, of which 327 to 332 are read here.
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
		/// These six defaults match the bordered three-point variant. A non-empty adjust list
		/// replaces the array, and an empty list leaves it unchanged.
		/// </summary>
		private int[] mso_sptLineCallout3Default = new int[6] { -10080, 24300, -3600, 4050, -1800, 4050 };

		internal ShapeLineCalloutNoBorder3Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			// The casts truncate toward zero, so an X of 12.9 becomes 12.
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
			// These locals start from the field initializer values, so any ID absent from the list
			// keeps its default.
			int adjust1 = -10080;
			int adjust2 = 24300;
			int adjust3 = -3600;
			int adjust4 = 4050;
			int adjust5 = -1800;
			int adjust6 = 4050;
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				// Each ID fills one slot, and a repeated ID takes its last value. For example, ID
				// 332 with value 6000 gives {-10080, 24300, -3600, 4050, -1800, 6000}.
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
			AutoShapeImp shape = new AutoShapeImp(mso_sptLineCallout3Vert, mso_sptLineCallout3NoBorderSegm, mso_sptLineCalloutCalc, mso_sptLineCallout3Default, mso_sptLineCallout1TextRect, 21600, 21600, -2147483648, -2147483648, mso_sptLineCalloutConnectionPoints);
			// The fill color is rewritten on the shape model and must be set before the AutoShape
			// copies it.
			if (_shape.Fill.IsFillFormat)
			{
				_shape.Fill.FillColor = Color.White;
			}
			AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout3NoBorder, left, top, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, shape);
			autoShape.Rotation = _shape.Rotation;
			autoShape.Draw(_graphics, _shape, rect);
			// Text is drawn over the shape and before Restore, so it uses anti-aliasing.
			DrawText();
			_graphics.Restore(gstate);
		}
	}
}
