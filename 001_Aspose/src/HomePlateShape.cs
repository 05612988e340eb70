/*
 * Builds and draws a five-point outline: a rectangle whose right side is replaced by a tip at
 * mid-height. The tip depth is the shorter side times the frame's first adjust value, or 50000
 * when there is none, divided by a size limit. CreatePaths returns that single polygon and GetPath
 * takes it. Draw may switch text hinting and combine flip flags through the enclosing group
 * shapes. For two flip combinations it mirrors the drawing about the centre line, then passes the
 * bounds to AdjustBounds. ComputePoints derives a separate four-point outline from a Geometry
 * adjust value.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal sealed class HomePlateShape : ShapeBase
{
	internal HomePlateShape(RenderContext c, float e, float g, ShapeOptions2 i) : base(c, e, g, i)
	{
	}
	internal override GraphicsPath GetPath(RectangleF c)
	{
		return HomePlateShape.CreatePaths(this.buci, c)[0];
	}
	internal static GraphicsPath[] CreatePaths(ShapeObject c, RectangleF e)
	{
		float num = e.X;
		float num2 = e.Y;
		float width = e.Width;
		float height = e.Height;
		float num3 = 0f;
		float num4 = Math.Min(width, height);
		float num5 = CellGeometryHelpers.GetChartSizeLimit(c.isVisible);
		if (c.GetFrame() != null)
		{
			if (c.GetFrame().buyr.Count > 0)
			{
				// Example: with a shorter side of 100, an adjust value of 25000 and a
				// GetChartSizeLimit result of 100000, the tip depth is 100 × 0.25 = 25.
				num3 = num4 * (Convert.ToSingle(c.GetFrame().buyr[0]) / num5);
			}
			else
			{
				num3 = num4 * (50000f / num5);
			}
		}
		else
		{
			num3 = num4 * (50000f / num5);
		}
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] array = new PointF[5];
		array[0] = new PointF(num, num2);
		// The points run top-left, end of the top edge, right tip at mid-height, end of the bottom
		// edge, bottom-left.
		array[1] = new PointF(num + width - num3, num2);
		array[2] = new PointF(num + width, num2 + height / 2f);
		array[3] = new PointF(num + width - num3, num2 + height);
		array[4] = new PointF(num, num2 + height);
		graphicsPath.AddPolygon(array);
		return new GraphicsPath[]
		{
			graphicsPath
		};
	}
	internal override void Draw()
	{
		GraphicsState preStates = null;
		// Hinting is switched and the state saved only when the left handle's aqmb() and xbg are
		// both true. The restore at the end uses the same test, so the two tests must stay
		// identical.
		if (this.buci.GetLeftHandle().aqmb() && this.buci.xbg)
		{
			preStates = this.buce.Save();
			this.buce.ApplyTextHinting(TextRenderingHint.AntiAlias, false);
		}
		RectangleF rectangleF = this.buci.GetRectangle();
		RectangleF bounds = new RectangleF(rectangleF.Location, this.buci.GetRectangle().Size);
		bool flag2 = this.buci.IsPrinted();
		bool flag3 = this.buci.IsLocked2();
		// Unless xbf is set, each enclosing GroupShape up the ceir() chain toggles the flip flags,
		// so two flipped ancestors cancel out.
		if (!this.buci.xbf)
		{
			for (Aspose.Cells.Drawing.GroupShape groupShape = this.buci.shape.ceir() as Aspose.Cells.Drawing.GroupShape; groupShape != null; groupShape = (groupShape.ceir() as Aspose.Cells.Drawing.GroupShape))
			{
				flag2 ^= groupShape.IsFlippedHorizontally;
				flag3 ^= groupShape.IsFlippedVertically;
			}
		}
		float x = bounds.X + bounds.Width / 2f;
		int num2 = ShapeGeometry.GetCombinationCode(flag2, flag3);
		if (num2 == 2 || num2 == 4)
		{
			// For combination codes 2 and 4, the matrix (−1, 0, 0, 1, 2x, 0) maps X to 2x − X,
			// mirroring about the centre line; with a centre of 50, 30 maps to 70.
			Matrix matrix = new Matrix(-1f, 0f, 0f, 1f, x * 2f, 0f);
			this.buce.MultiplyTransform(matrix);
		}
		base.AdjustBounds(bounds);
		if (this.buci.GetLeftHandle().aqmb() && this.buci.xbg)
		{
			this.buce.RestoreState(preStates);
		}
	}
	internal static PointF[] ComputePoints(RectangleF c, Aspose.Cells.Drawing.Geometry e)
	{
		float x = c.X;
		float y = c.Y;
		float x2 = c.X + c.Width;
		float y2 = c.Y + c.Height;
		float num2 = y + c.Height / 2f;
		float width = c.Width;
		float height = c.Height;
		float num3 = Math.Min(width, height);
		// The offset defaults to half the shorter side; with adjust value v it becomes the shorter
		// side times v. Example: 80 × 60 with v = 0.25 gives 15, putting the top point at x + (80
		// − 15) / 2 = x + 32.5.
		float num4 = num3 * 0.5f;
		if (e != null && e.ShapeAdjustValues.Count > 0)
		{
			num4 = num3 * (float)e.ShapeAdjustValues[0].Value;
		}
		PointF[] points = new PointF[4];
		// The points are top, left-middle, bottom (at the top's X) and right-middle.
		points[0] = new PointF(x + (width - num4) / 2f, y);
		points[1] = new PointF(x, num2);
		points[2] = new PointF(points[0].X, y2);
		points[3] = new PointF(x2, num2);
		return points;
	}
}
