/*
 * Draws a two-segment line callout without a border from fixed geometry tables in a 0–21600 box.
 * It uses the same vertex and segment tables as the no-border one-segment variant, and differs
 * only in its default adjust values. DrawShapeGraph merges up to four adjust values over those
 * defaults, builds an AutoShapeImp, and draws it through an AutoShape at the shape's truncated
 * bounds and rotation. The text is drawn last, inside a saved graphics state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeLineCalloutNoBorder2Shape2003 : BaseShape
	{
		internal const int marker = -2147483648;

		/// <summary>
		/// The five vertices trace the box back to the origin, followed by two tail vertices using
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
		/// This array is identical to the no-border one-segment table; only the defaults below
		/// differ.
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
		/// These entries reference IDs 327 to 334, and only 327 to 330 are read here.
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
		/// The first default, -8280, is what sets this variant apart from the one-segment callout.
		/// A non-empty adjust list replaces this array, and an empty list keeps its contents.
		/// </summary>
		private int[] mso_sptLineCallout2Default = new int[4] { -8280, 24300, -1800, 4050 };

		internal ShapeLineCalloutNoBorder2Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			// The casts truncate toward zero, so a height of 40.2 becomes 40.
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
			int adjust1 = -8280;
			int adjust2 = 24300;
			int adjust3 = -1800;
			int adjust4 = 4050;
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				// A repeated ID takes its last value. For example, ID 327 with value -9000 gives
				// {-9000, 24300, -1800, 4050}.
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
			AutoShapeImp shape = new AutoShapeImp(mso_sptLineCallout1Vert, mso_sptLineCallout1NoBorderSegm, mso_sptLineCalloutCalc, mso_sptLineCallout2Default, mso_sptLineCallout1TextRect, 21600, 21600, -2147483648, -2147483648, mso_sptLineCalloutConnectionPoints);
			// The fill color is updated on the shape model before the AutoShape copies it.
			if (_shape.Fill.IsFillFormat)
			{
				_shape.Fill.FillColor = Color.White;
			}
			AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout2NoBorder, left, top, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, shape);
			autoShape.Rotation = _shape.Rotation;
			autoShape.Draw(_graphics, _shape, rect);
			// Text is drawn after the shape and before Restore, so it sits on top and is
			// anti-aliased.
			DrawText();
			_graphics.Restore(gstate);
		}
	}
}
