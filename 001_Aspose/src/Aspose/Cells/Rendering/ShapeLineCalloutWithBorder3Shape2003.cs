/*
 * Draws a bordered line callout: a square border plus callout line points, all placed in a 21600
 * by 21600 unit box. The static tables hold the vertices, segment codes, calculation entries, text
 * rectangle and connection points. DrawShapeGraph merges the shape's adjust values over six
 * defaults and passes everything to AutoShapeImp. It then draws through AutoShape, and the base
 * class draws the text inside the same saved graphics state.
 */
using System;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	internal class ShapeLineCalloutWithBorder3Shape2003 : BaseShape
	{
		/// <summary>
		/// The first five vertices trace the square border, starting and ending at (0,0); the last
		/// three entries go to AutoShapeImp unchanged.
		/// </summary>
		private static readonly Point[] mso_sptLineCallout3Vert = new Point[]
		{
			new Point(0, 0),
			new Point(21600, 0),
			new Point(21600, 21600),
			new Point(0, 21600),
			new Point(0, 0),
			new Point(-2147483648, -2147483647),
			new Point(-2147483646, -2147483645),
			new Point(-2147483644, -2147483643)
		};
		private static readonly ushort[] mso_sptLineCallout3Segm = new ushort[]
		{
			4,
			24576,
			32768,
			2,
			43520,
			32768
		};
		/// <summary>
		/// The first four points are the midpoints of the top, left, bottom and right edges of the
		/// 21600 box.
		/// </summary>
		private static readonly Point[] mso_sptLineCalloutConnectionPoints = new Point[]
		{
			new Point(10800, 0),
			new Point(0, 10800),
			new Point(10800, 21600),
			new Point(21600, 10800),
			new Point(-2147483648, -2147483647)
		};
		/// <summary>
		/// These eight entries reference IDs 327 through 334, the same IDs that DrawShapeGraph
		/// matches against the shape's adjust values.
		/// </summary>
		private static readonly ShapeCalculationData[] mso_sptLineCalloutCalc = new ShapeCalculationData[]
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
		private static readonly Rect[] mso_sptLineCallout1TextRect = new Rect[]
		{
			new Rect(0, 0, 21600, 21600)
		};
		internal const int marker = -2147483648;
		/// <summary>
		/// Six defaults in ID order 327 to 332. This is an instance field because DrawShapeGraph
		/// replaces it with the shape's own values.
		/// </summary>
		private int[] mso_sptLineCallout3Default = new int[]
		{
			-10080,
			24300,
			-3600,
			4050,
			-1800,
			4050
		};
		internal ShapeLineCalloutWithBorder3Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{
		}
		internal override void DrawShapeGraph()
		{
			// Position and size are truncated to whole units before drawing, so an X of 10.7
			// becomes 10; the rectangle passed to Draw uses the truncated values.
			int num = (int)this._shape.X;
			int num2 = (int)this._shape.Y;
			int num3 = (int)this._shape.Width;
			int num4 = (int)this._shape.Height;
			RectangleF rectangleF = new RectangleF((float)num, (float)num2, (float)num3, (float)num4);
			// The state is saved before antialiasing is switched on, so the Restore at the end
			// also undoes the smoothing change.
			System.Drawing.Drawing2D.GraphicsState state = this._graphics.Save();
			this._graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
			System.Collections.ArrayList adjustValues = this._shape.Geometry.AdjustValues;
			// The locals start at the same values as the field, so an ID the shape does not supply
			// keeps its default.
			int num5 = -10080;
			int num6 = 24300;
			int num7 = -3600;
			int num8 = 4050;
			int num9 = -1800;
			int num10 = 4050;
			if (this._shape.Geometry.AdjustValues.Count > 0)
			{
				AgdShape agdShape;
				// Each matching ID overwrites its local, and a repeated ID leaves the last value.
				// IDs outside 327 to 332 are ignored.
				foreach (AgdShape agdShape2 in adjustValues)
				{
					agdShape = agdShape2;
					if (agdShape.ID == 327)
					{
						num5 = Convert.ToInt32(agdShape.Value);
					}
					if (agdShape.ID == 328)
					{
						num6 = Convert.ToInt32(agdShape.Value);
					}
					if (agdShape.ID == 329)
					{
						num7 = Convert.ToInt32(agdShape.Value);
					}
					if (agdShape.ID == 330)
					{
						num8 = Convert.ToInt32(agdShape.Value);
					}
					if (agdShape.ID == 331)
					{
						num9 = Convert.ToInt32(agdShape.Value);
					}
					if (agdShape.ID == 332)
					{
						num10 = Convert.ToInt32(agdShape.Value);
					}
				}
				// The field is rebuilt only when the shape has adjust values; with none, its
				// current contents are used as they stand.
				this.mso_sptLineCallout3Default = new int[]
				{
					num5,
					num6,
					num7,
					num8,
					num9,
					num10
				};
			}
			AutoShapeImp impl = new AutoShapeImp(ShapeLineCalloutWithBorder3Shape2003.mso_sptLineCallout3Vert, ShapeLineCalloutWithBorder3Shape2003.mso_sptLineCallout3Segm, ShapeLineCalloutWithBorder3Shape2003.mso_sptLineCalloutCalc, this.mso_sptLineCallout3Default, ShapeLineCalloutWithBorder3Shape2003.mso_sptLineCallout1TextRect, 21600, 21600, -2147483648, -2147483648, ShapeLineCalloutWithBorder3Shape2003.mso_sptLineCalloutConnectionPoints);
			// A fill with IsFillFormat set is forced to white on the shape object itself before
			// FillColor is read for AutoShape.
			if (this._shape.Fill.IsFillFormat)
			{
				this._shape.Fill.FillColor = Color.White;
			}
			AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout3, num, num2, num3, num4, this._shape.Line.ForeColor, this._shape.Line.Weight, this._shape.Fill.FillColor, impl);
			autoShape.Rotation = this._shape.Rotation;
			autoShape.Draw(this._graphics, this._shape, rectangleF);
			// Text is drawn before Restore, so it also renders with antialiasing on.
			base.DrawText();
			this._graphics.Restore(state);
		}
	}
}
