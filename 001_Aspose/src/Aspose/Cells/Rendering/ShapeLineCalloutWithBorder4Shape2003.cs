/*
 * Renders a bordered line callout whose outline and callout points are described in a 21600 by
 * 21600 unit box. It has one more callout vertex than the three-point variant, and its fourth
 * segment code is 3 rather than 2. DrawShapeGraph takes eight adjust values (IDs 327 to 334) from
 * the shape, or keeps the defaults, and feeds them with the static tables to AutoShapeImp. The
 * result is drawn by AutoShape, followed by the base text, inside one saved graphics state.
 */
using System;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	internal class ShapeLineCalloutWithBorder4Shape2003 : BaseShape
	{
		/// <summary>
		/// The first five points close the square border at (0,0); the four remaining entries are
		/// passed through to AutoShapeImp as they are.
		/// </summary>
		private static readonly Point[] mso_sptLineCallout4Vert = new Point[]
		{
			new Point(0, 0),
			new Point(21600, 0),
			new Point(21600, 21600),
			new Point(0, 21600),
			new Point(0, 0),
			new Point(-2147483648, -2147483647),
			new Point(-2147483646, -2147483645),
			new Point(-2147483644, -2147483643),
			new Point(-2147483642, -2147483641)
		};
		private static readonly ushort[] mso_sptLineCallout4Segm = new ushort[]
		{
			4,
			24576,
			32768,
			3,
			43520,
			32768
		};
		/// <summary>
		/// The edge midpoints of the 21600 box, top, left, bottom and right, followed by one extra
		/// entry.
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
		/// This class reads all eight IDs listed here, 327 through 334, in DrawShapeGraph.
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
		/// Eight defaults in the same order as IDs 327 to 334. DrawShapeGraph overwrites this
		/// per-instance array when the shape carries adjust values.
		/// </summary>
		private int[] mso_sptLineCallout4Default = new int[]
		{
			23400,
			24400,
			25200,
			21600,
			25200,
			4050,
			23400,
			4050
		};
		internal ShapeLineCalloutWithBorder4Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
		{
		}
		internal override void DrawShapeGraph()
		{
			// The casts drop fractions, for example a width of 99.9 draws as 99, both for
			// AutoShape and for the rectangle given to Draw.
			int num = (int)this._shape.X;
			int num2 = (int)this._shape.Y;
			int num3 = (int)this._shape.Width;
			int num4 = (int)this._shape.Height;
			RectangleF rectangleF = new RectangleF((float)num, (float)num2, (float)num3, (float)num4);
			// Saving first lets the final Restore undo the antialias setting and any other state
			// changes made while drawing.
			System.Drawing.Drawing2D.GraphicsState state = this._graphics.Save();
			this._graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
			System.Collections.ArrayList adjustValues = this._shape.Geometry.AdjustValues;
			// The local defaults mirror the field, so an ID absent from the shape's list keeps its
			// default value.
			int num5 = 23400;
			int num6 = 24400;
			int num7 = 25200;
			int num8 = 21600;
			int num9 = 25200;
			int num10 = 4050;
			int num11 = 23400;
			int num12 = 4050;
			if (this._shape.Geometry.AdjustValues.Count > 0)
			{
				AgdShape agdShape;
				// Each match overwrites its local, so a duplicated ID ends with the value that
				// appears last in the list.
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
					if (agdShape.ID == 333)
					{
						num11 = Convert.ToInt32(agdShape.Value);
					}
					if (agdShape.ID == 334)
					{
						num12 = Convert.ToInt32(agdShape.Value);
					}
				}
				// This runs only when the list is non-empty; otherwise the field keeps whatever it
				// already held.
				this.mso_sptLineCallout4Default = new int[]
				{
					num5,
					num6,
					num7,
					num8,
					num9,
					num10,
					num11,
					num12
				};
			}
			AutoShapeImp impl = new AutoShapeImp(ShapeLineCalloutWithBorder4Shape2003.mso_sptLineCallout4Vert, ShapeLineCalloutWithBorder4Shape2003.mso_sptLineCallout4Segm, ShapeLineCalloutWithBorder4Shape2003.mso_sptLineCalloutCalc, this.mso_sptLineCallout4Default, ShapeLineCalloutWithBorder4Shape2003.mso_sptLineCallout1TextRect, 21600, 21600, -2147483648, -2147483648, ShapeLineCalloutWithBorder4Shape2003.mso_sptLineCalloutConnectionPoints);
			// This mutates the shape's own fill: any IsFillFormat fill becomes white before
			// AutoShape reads FillColor.
			if (this._shape.Fill.IsFillFormat)
			{
				this._shape.Fill.FillColor = Color.White;
			}
			// The line colour, line weight and possibly overridden fill colour are all read from
			// the shape at this point.
			AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout4, num, num2, num3, num4, this._shape.Line.ForeColor, this._shape.Line.Weight, this._shape.Fill.FillColor, impl);
			autoShape.Rotation = this._shape.Rotation;
			autoShape.Draw(this._graphics, this._shape, rectangleF);
			// DrawText runs before Restore, inside the same saved, antialiased graphics state as
			// the outline.
			base.DrawText();
			this._graphics.Restore(state);
		}
	}
}
