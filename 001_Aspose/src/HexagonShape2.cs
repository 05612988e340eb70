/*
 * Draws a hexagon-like autoshape. GetScale derives the horizontal inset of the slanted sides, and
 * GetPath builds the outline and records the flat top edge in newBounds. Arrange lays out content
 * in an inner rectangle from GetInnerRect. BuildPolygonPoints gives a similar six-point outline
 * from a Geometry's adjust value.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class HexagonShape2 : ShapeBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private RectangleF newBounds;

	internal HexagonShape2(RenderContext parent, float x, float y, ShapeOptions2 ashape)
		: base(parent, x, y, ashape)
	{
		newBounds = new RectangleF(x, y, ashape.GetRectangle().Width, ashape.GetRectangle().Height);
	}

	/// <summary>
	/// Defaults to 20% of the width; a first adjust value on the frame gives min(width, height) *
	/// value / bucj instead. The result is capped at half the width, so width 100 caps at 50.
	/// </summary>
	private float GetScale(RectangleF rect)
	{
		float num = rect.Width * 0.2f;
		if (buci.GetFrame() != null && buci.GetFrame().buyr.Count > 0)
		{
			num = System.Math.Min(rect.Width, rect.Height) * Convert.ToSingle(buci.GetFrame().buyr[0]) / bucj;
		}
		float num2 = rect.Width / 2f;
		if (num > num2)
		{
			num = num2;
		}
		return num;
	}

	internal override GraphicsPath GetPath(RectangleF rect)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		float scale = GetScale(rect);
		// A zero or negative inset falls back to a plain rectangle and leaves newBounds untouched.
		if (scale <= 0f)
		{
			graphicsPath.AddRectangle(rect);
			graphicsPath.CloseFigure();
			return graphicsPath;
		}
		PointF[] array = new PointF[6];
		array[0] = new PointF(scale + rect.X, rect.Y);
		array[1] = new PointF(rect.Width - scale + rect.X, rect.Y);
		array[2] = new PointF(rect.Width + rect.X, rect.Height / 2f + rect.Y);
		array[3] = new PointF(rect.Width - scale + rect.X, rect.Height + rect.Y);
		array[4] = new PointF(scale + rect.X, rect.Height + rect.Y);
		array[5] = new PointF(rect.X, rect.Height / 2f + rect.Y);
		graphicsPath.AddLine(array[0], array[1]);
		graphicsPath.AddLine(array[1], array[2]);
		graphicsPath.AddLine(array[2], array[3]);
		graphicsPath.AddLine(array[3], array[4]);
		graphicsPath.AddLine(array[4], array[5]);
		graphicsPath.AddLine(array[5], array[0]);
		graphicsPath.CloseFigure();
		// For rect (0,0,100,50) and inset 20 the vertices run
		// (20,0),(80,0),(100,25),(80,50),(20,50),(0,25), so newBounds becomes (20,0,60,50).
		newBounds = new RectangleF(array[0].X, array[0].Y, array[1].X - array[0].X, array[4].Y - array[0].Y);
		return graphicsPath;
	}

	internal override void Arrange()
	{
		RectangleF inner = GetInnerRect(buci.GetRectangle());
		base.lyf(inner);
	}

	private RectangleF GetInnerRect(RectangleF rect)
	{
		// FlowChartPreparation reuses newBounds from the last GetPath call, or the constructor's
		// value if no path has been built yet.
		if (buci.GetAutoShapeType() == Aspose.Cells.Drawing.AutoShapeType.FlowChartPreparation)
		{
			return newBounds;
		}
		float num2;
		float num = GetScale(rect);
		float num3;
		RectangleF bounds = buci.GetRectangle();
		if (num < 0.0001)
		{
			num2 = 0.09f * bounds.Width;
			num3 = 0.09f * bounds.Height;
		}
		else
		{
			// The x inset is s*0.8w/(s+0.8w), and the y inset scales it by height/width: width
			// 100, height 50 and s 20 give 16 and 8, which shrink the rectangle by 32 and 16.
			float num5 = bounds.Width * 0.8f;
			num2 = num * num5 / (num + num5);
			num3 = bounds.Height / bounds.Width * num2;
		}
		rect.X += num2;
		rect.Width -= num2 * 2f;
		rect.Y += num3;
		rect.Height -= num3 * 2f;
		return rect;
	}

	/// <summary>
	/// Unlike GetScale, this uses the adjust value as given, with no bucj divisor and no half-width
	/// cap; the points run from the right middle through the bottom, the left middle and the top.
	/// </summary>
	internal static PointF[] BuildPolygonPoints(RectangleF rect, Aspose.Cells.Drawing.Geometry geom)
	{
		float x = rect.X;
		float y = rect.Y;
		float num = rect.X + rect.Width;
		float num2 = rect.Y + rect.Height;
		float num4 = y + rect.Height / 2f;
		float num5 = rect.Width;
		float height = rect.Height;
		float num6 = num5 * 0.2f;
		if (geom != null && geom.ShapeAdjustValues.Count > 0)
		{
			num6 = (float)(System.Math.Min(num5, height) * geom.ShapeAdjustValues[0].Value);
		}
		PointF[] points = new PointF[6];
		points[0] = new PointF(num, num4);
		points[1] = new PointF(num - num6, num2);
		points[2] = new PointF(x + num6, num2);
		points[3] = new PointF(x, num4);
		points[4] = new PointF(points[2].X, y);
		points[5] = new PointF(points[1].X, y);
		return points;
	}
}
