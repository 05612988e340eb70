/*
 * Draws a one-segment line callout without a border from fixed geometry tables in a 0–21600 box.
 * DrawShapeGraph merges up to four adjust values, IDs 327 to 330, from the shape's geometry over
 * built-in defaults and builds an AutoShapeImp from them and the tables. It then draws that
 * through an AutoShape at the shape's truncated bounds and rotation, and draws the text before
 * restoring the saved graphics state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeLineCalloutNoBorder1Shape2003 : BaseShape
	{
		internal const int marker = -2147483648;

		/// <summary>
		/// The five vertices trace the box and close at the origin; the two tail vertices use
		/// values counting up from int.MinValue.
		/// </summary>
		private static readonly Point[] mso_sptLineCallout1Vert = new Point[7]
		{
			new Point(0, 0),
			new Point(21600, 0),
			new Point(21600, 21600),
			new Point(0, 21600),
			new Point(0, 0),
			new Point(int.MinValue, -2147483647),
			new Point(-2147483646, -2147483645)
		};

		/// <summary>
		/// This array differs from the bordered one-segment variant's only in its third entry,
		/// 32784 instead of 32768.
		/// </summary>
		private static readonly ushort[] mso_sptLineCallout1NoBorderSegm = new ushort[6] { 4, 24576, 32784, 1, 43520, 32768 };

		private static readonly Point[] mso_sptLineCalloutConnectionPoints = new Point[5]
		{
			new Point(10800, 0),
			new Point(0, 10800),
			new Point(10800, 21600),
			new Point(21600, 10800),
			new Point(int.MinValue, -2147483647)
		};

		/// <summary>
		/// These entries reference IDs 327 to 334, but only 327 to 330 are read below.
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
		/// A non-empty adjust list replaces this instance array; an empty list leaves it unchanged.
		/// </summary>
		private int[] mso_sptLineCallout1Default = new int[4] { -1800, 24300, -1800, 4050 };

		internal ShapeLineCalloutNoBorder1Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			// Casting truncates toward zero, so a top of 3.5 becomes 3.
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
			// These start from the field initializer values so missing IDs keep their defaults.
			int adjust1 = -1800;
			int adjust2 = 24300;
			int adjust3 = -1800;
			int adjust4 = 4050;
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				// A repeated ID takes its last value, and unknown IDs are skipped. For example, ID
				// 330 with value 8000 gives {-1800, 24300, -1800, 8000}.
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
				mso_sptLineCallout1Default = new int[4] { adjust1, adjust2, adjust3, adjust4 };
			}
			AutoShapeImp shape = new AutoShapeImp(mso_sptLineCallout1Vert, mso_sptLineCallout1NoBorderSegm, mso_sptLineCalloutCalc, mso_sptLineCallout1Default, mso_sptLineCallout1TextRect, 21600, 21600, -2147483648, -2147483648, mso_sptLineCalloutConnectionPoints);
			// The fill color is changed on the shape model before the AutoShape copies it.
			if (_shape.Fill.IsFillFormat)
			{
				_shape.Fill.FillColor = Color.White;
			}
			AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout1NoBorder, left, top, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, shape);
			autoShape.Rotation = _shape.Rotation;
			autoShape.Draw(_graphics, _shape, rect);
			// Text is drawn on top of the shape and before Restore, so it uses anti-aliasing.
			DrawText();
			_graphics.Restore(gstate);
		}
	}
}
