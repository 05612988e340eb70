/*
 * Draws a two-segment line callout with a border and a vertical bar from fixed geometry tables in
 * a 0–21600 box. DrawShapeGraph merges up to four adjust values from the shape's geometry over
 * built-in defaults and passes them with the tables to an AutoShapeImp. An AutoShape then draws
 * the result at the shape's truncated bounds and rotation, and the text follows, all inside a
 * saved graphics state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeLineCallout2BorderandAccentBarShape2003 : BaseShape
	{
		internal const int marker = -2147483648;

		/// <summary>
		/// These vertices match the one-segment variant's box and two-point tail. They add two
		/// final vertices that share an x value and run from y 0 to y 21600, a full-height vertical
		/// line.
		/// </summary>
		private static readonly Point[] mso_sptLineCallout2AccentBarVert = new Point[9]
		{
			new Point(0, 0),
			new Point(21600, 0),
			new Point(21600, 21600),
			new Point(0, 21600),
			new Point(0, 0),
			new Point(int.MinValue, -2147483647),
			new Point(-2147483646, -2147483645),
			new Point(-2147483646, 0),
			new Point(-2147483646, 21600)
		};

		/// <summary>
		/// This array extends the one-segment variant's six codes with three more (1, 43520,
		/// 32803), one set per extra drawn part.
		/// </summary>
		private static readonly ushort[] mso_sptLineCallout2BorderandAccentBarSegm = new ushort[9] { 4, 24576, 32768, 1, 43520, 32768, 1, 43520, 32803 };

		private static readonly Point[] mso_sptLineCalloutConnectionPoints = new Point[5]
		{
			new Point(10800, 0),
			new Point(0, 10800),
			new Point(10800, 21600),
			new Point(21600, 10800),
			new Point(int.MinValue, -2147483647)
		};

		/// <summary>
		/// These entries reference IDs 327 to 334, the same IDs the adjust loop matches; only 327
		/// to 330 are read here.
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
		/// The first default differs from the one-segment callout's -1800. A non-empty adjust list
		/// replaces this array, and an empty list leaves it as it is.
		/// </summary>
		private int[] mso_sptLineCallout2Default = new int[4] { -8280, 24300, -1800, 4050 };

		internal ShapeLineCallout2BorderandAccentBarShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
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
			// These locals start at the same values as the field initializer, so IDs missing from
			// the list keep their defaults.
			int adjust1 = -8280;
			int adjust2 = 24300;
			int adjust3 = -1800;
			int adjust4 = 4050;
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				// If an ID repeats, the last item wins. For example, ID 327 with value -5000 gives
				// {-5000, 24300, -1800, 4050}.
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
				}
				mso_sptLineCallout2Default = new int[4] { adjust1, adjust2, adjust3, adjust4 };
			}
			AutoShapeImp shape = new AutoShapeImp(mso_sptLineCallout2AccentBarVert, mso_sptLineCallout2BorderandAccentBarSegm, mso_sptLineCalloutCalc, mso_sptLineCallout2Default, mso_sptLineCallout1TextRect, 21600, 21600, -2147483648, -2147483648, mso_sptLineCalloutConnectionPoints);
			// The fill color is changed on the shape model before the AutoShape copies it, so the
			// new color reaches the drawing.
			if (_shape.Fill.IsFillFormat)
			{
				_shape.Fill.FillColor = Color.White;
			}
			AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout2BorderandAccentBar, left, top, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, shape);
			autoShape.Rotation = _shape.Rotation;
			autoShape.Draw(_graphics, _shape, rect);
			// Text is drawn over the shape and before Restore, so it uses the same anti-alias
			// setting.
			DrawText();
			_graphics.Restore(gstate);
		}
	}
}
