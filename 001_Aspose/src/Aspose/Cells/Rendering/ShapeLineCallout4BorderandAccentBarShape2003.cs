/*
 * Draws a four-point line callout with a border and a vertical bar from fixed geometry tables in a
 * 0–21600 box. DrawShapeGraph merges all eight adjust values, IDs 327 to 334, from the shape's
 * geometry over built-in defaults, then feeds them with the tables into an AutoShapeImp. An
 * AutoShape draws it at the shape's truncated bounds and rotation, the text is drawn on top, and
 * the saved graphics state is restored.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeLineCallout4BorderandAccentBarShape2003 : BaseShape
	{
		internal const int marker = -2147483648;

		/// <summary>
		/// Five box vertices are followed by four tail points using values counting up from
		/// int.MinValue. The final two vertices share an x value and span the full height, from 0
		/// to 21600.
		/// </summary>
		private static readonly Point[] mso_sptLineCallout4AccentBarVert = new Point[11]
		{
			new Point(0, 0),
			new Point(21600, 0),
			new Point(21600, 21600),
			new Point(0, 21600),
			new Point(0, 0),
			new Point(int.MinValue, -2147483647),
			new Point(-2147483646, -2147483645),
			new Point(-2147483644, -2147483643),
			new Point(-2147483642, -2147483641),
			new Point(-2147483642, 0),
			new Point(-2147483642, 21600)
		};

		/// <summary>
		/// The fourth code is 3 here, compared with 1 and 2 in the two- and three-point bar
		/// variants, following the count of tail vertices.
		/// </summary>
		private static readonly ushort[] mso_sptLineCallout4BorderandAccentBarSegm = new ushort[9] { 4, 24576, 32768, 3, 43520, 32768, 1, 43520, 32803 };

		private static readonly Point[] mso_sptLineCalloutConnectionPoints = new Point[5]
		{
			new Point(10800, 0),
			new Point(0, 10800),
			new Point(10800, 21600),
			new Point(21600, 10800),
			new Point(int.MinValue, -2147483647)
		};

		/// <summary>
		/// This is the only variant in these files that reads all eight IDs, 327 to 334, referenced
		/// here.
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
		/// Unlike the other variants these defaults are all positive, and several exceed 21600. A
		/// non-empty adjust list replaces this array, and an empty list keeps its contents.
		/// </summary>
		private int[] mso_sptLineCallout4Default = new int[8] { 23400, 24400, 25200, 21600, 25200, 4050, 23400, 4050 };

		internal ShapeLineCallout4BorderandAccentBarShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			// The casts truncate toward zero, so a left of 5.9 becomes 5.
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
			// These locals mirror the field initializer, so each ID missing from the list keeps
			// its default.
			int adjust1 = 23400;
			int adjust2 = 24400;
			int adjust3 = 25200;
			int adjust4 = 21600;
			int adjust5 = 25200;
			int adjust6 = 4050;
			int adjust7 = 23400;
			int adjust8 = 4050;
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				// Each item is tested against all eight IDs, and a repeated ID keeps its last
				// value. For example, items with ID 333 = 20000 and ID 334 = 3000 give {23400,
				// 24400, 25200, 21600, 25200, 4050, 20000, 3000}.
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
					if (item.ID == 333)
					{
						adjust7 = Convert.ToInt32(item.Value);
					}
					if (item.ID == 334)
					{
						adjust8 = Convert.ToInt32(item.Value);
					}
				}
				mso_sptLineCallout4Default = new int[8] { adjust1, adjust2, adjust3, adjust4, adjust5, adjust6, adjust7, adjust8 };
			}
			AutoShapeImp shape = new AutoShapeImp(mso_sptLineCallout4AccentBarVert, mso_sptLineCallout4BorderandAccentBarSegm, mso_sptLineCalloutCalc, mso_sptLineCallout4Default, mso_sptLineCallout1TextRect, 21600, 21600, -2147483648, -2147483648, mso_sptLineCalloutConnectionPoints);
			// The fill color is overwritten on the shape model and must be set before the
			// AutoShape copies it.
			if (_shape.Fill.IsFillFormat)
			{
				_shape.Fill.FillColor = Color.White;
			}
			AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout4BorderandAccentBar, left, top, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, shape);
			autoShape.Rotation = _shape.Rotation;
			autoShape.Draw(_graphics, _shape, rect);
			// The text is drawn after the shape so it appears on top, and inside the saved state
			// so it uses anti-aliasing.
			DrawText();
			_graphics.Restore(gstate);
		}
	}
}
