/*
 * Draws a bent double-headed arrow: an L-shaped shaft with an arrowhead at the end of each leg.
 * Shaft width, head width and head length are fractions of the shorter side of the bounds, taken
 * from the shape's adjust values when at least three exist and from defaults otherwise.
 * CreateOutline builds a twelve-point polygon oriented by Shape.Orientation, GetTextRectangle
 * places text along the horizontal leg, and the static BuildAdjustedPoints derives eight reference
 * points for the orientation 1 layout from a Geometry.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

internal sealed class CornerShape2 : ShapeBase
{
	internal CornerShape2(RenderContext context, float offsetX, float offsetY, ShapeOptions2 options) : base(context, offsetX, offsetY, options)
	{
	}

	internal override GraphicsPath CreateOutline(RectangleF bounds)
	{
		PointF[] points;
		float left = bounds.X;
		float top = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		float shaftWidth;
		float headWidth;
		float headLength;
		float minSide = Math.Min(width, height);
		if (Shape.GetFrame() != null)
		{
			// Once three adjust values exist, indexes 0 to 2 are read; fewer use the
			// defaults.
			if (Shape.GetFrame().AdjustValues.Count > 2)
			{
				// Raw adjust values are divided by AdjustScale to become fractions of minSide.
				shaftWidth = minSide * (Convert.ToSingle(Shape.GetFrame().AdjustValues[0]) / AdjustScale);
				headWidth = minSide * Convert.ToSingle(Shape.GetFrame().AdjustValues[1]) / AdjustScale;
				headLength = minSide * Convert.ToSingle(Shape.GetFrame().AdjustValues[2]) / AdjustScale;
			}
			else
			{
				shaftWidth = minSide * (25000f / AdjustScale);
				headWidth = minSide * (25000f / AdjustScale);
				headLength = minSide * (25000f / AdjustScale);
			}
		}
		else
		{
			shaftWidth = minSide * (25000f / AdjustScale);
			headWidth = minSide * (25000f / AdjustScale);
			headLength = minSide * (25000f / AdjustScale);
		}
		GraphicsPath path = new GraphicsPath();
		// The head is centred on the shaft, so inset is how far the shaft's outer edge sits inside
		// the box edge: head width minus half the shaft width, 10 when head width and shaft width
		// are both 20.
		float inset = headWidth - shaftWidth / 2f;
		points = new PointF[12];
		// Orientation 1 puts one head at the top right pointing up and one at the bottom left
		// pointing left; 2 flips this vertically, 3 mirrors 2 horizontally, and 4 mirrors 1
		// horizontally. Any other value leaves all twelve points at (0, 0).
		switch (Shape.Orientation)
		{
			case 1:
				// Points 0 to 2 form the vertical leg's head and points 6 to 8 the horizontal
				// leg's head; the rest trace the shaft's outer and inner corners.
				points[0] = new PointF(left + (width - 2f * headWidth), top + headLength);
				points[1] = new PointF(left + (width - headWidth), top);
				points[2] = new PointF(left + width, top + headLength);
				points[3] = new PointF(left + (width - inset), top + headLength);
				points[4] = new PointF(left + (width - inset), top + (height - inset));
				points[5] = new PointF(left + headLength, top + (height - inset));
				points[6] = new PointF(left + headLength, top + height);
				points[7] = new PointF(left, top + (height - headWidth));
				points[8] = new PointF(left + headLength, top + (height - 2f * headWidth));
				points[9] = new PointF(left + headLength, top + (height - 2f * headWidth + inset));
				points[10] = new PointF(left + (width - 2f * headWidth + inset), top + (height - 2f * headWidth + inset));
				points[11] = new PointF(left + (width - 2f * headWidth + inset), top + headLength);
				break;
			case 2:
				points[0] = new PointF(left + (width - 2f * headWidth), top + height - headLength);
				points[1] = new PointF(left + (width - headWidth), top + height);
				points[2] = new PointF(left + width, top + height - headLength);
				points[3] = new PointF(left + (width - inset), top + height - headLength);
				points[4] = new PointF(left + (width - inset), top + inset);
				points[5] = new PointF(left + headLength, top + inset);
				points[6] = new PointF(left + headLength, top);
				points[7] = new PointF(left, top + headWidth);
				points[8] = new PointF(left + headLength, top + 2f * headWidth);
				points[9] = new PointF(left + headLength, top + 2f * headWidth - inset);
				points[10] = new PointF(left + (width - 2f * headWidth + inset), top + 2f * headWidth - inset);
				points[11] = new PointF(left + (width - 2f * headWidth + inset), top + height - headLength);
				break;
			case 3:
				points[0] = new PointF(left + 2f * headWidth, top + height - headLength);
				points[1] = new PointF(left + headWidth, top + height);
				points[2] = new PointF(left, top + height - headLength);
				points[3] = new PointF(left + inset, top + height - headLength);
				points[4] = new PointF(left + inset, top + inset);
				points[5] = new PointF(left + width - headLength, top + inset);
				points[6] = new PointF(left + width - headLength, top);
				points[7] = new PointF(left + width, top + headWidth);
				points[8] = new PointF(left + width - headLength, top + 2f * headWidth);
				points[9] = new PointF(left + width - headLength, top + 2f * headWidth - inset);
				points[10] = new PointF(left + 2f * headWidth - inset, top + 2f * headWidth - inset);
				points[11] = new PointF(left + 2f * headWidth - inset, top + height - headLength);
				break;
			case 4:
				points[0] = new PointF(left + 2f * headWidth, top + headLength);
				points[1] = new PointF(left + headWidth, top);
				points[2] = new PointF(left, top + headLength);
				points[3] = new PointF(left + inset, top + headLength);
				points[4] = new PointF(left + inset, top + height - inset);
				points[5] = new PointF(left + width - headLength, top + height - inset);
				points[6] = new PointF(left + width - headLength, top + height);
				points[7] = new PointF(left + width, top + height - headWidth);
				points[8] = new PointF(left + width - headLength, top + height - 2f * headWidth);
				points[9] = new PointF(left + width - headLength, top + height - 2f * headWidth + inset);
				points[10] = new PointF(left + 2f * headWidth - inset, top + height - 2f * headWidth + inset);
				points[11] = new PointF(left + 2f * headWidth - inset, top + headLength);
				break;
		}
		path.AddPolygon(points);
		return path;
	}

	internal override RectangleF GetTextRectangle(RectangleF bounds)
	{
		// With bounds 100 by 80 and the 0.25 defaults, every size is 20 and inset is 10, giving a
		// box at X + 10 and 30 above the bottom, 20 high and 60 wide. That box lies on the
		// horizontal leg of orientation 1, whatever the Orientation.
		float minSide = Math.Min(bounds.Width, bounds.Height);
		float shaftWidth = minSide * 0.25f;
		GeometryDefinition geometry;
		float headWidth = minSide * 0.25f;
		float headLength = minSide * 0.25f;
		geometry = Shape.GetFrame();
		if (geometry != null && geometry.AdjustValues.Count > 2)
		{
			shaftWidth = minSide * Convert.ToSingle(geometry.AdjustValues[0]) / AdjustScale;
			headWidth = minSide * Convert.ToSingle(geometry.AdjustValues[1]) / AdjustScale;
			headLength = minSide * Convert.ToSingle(geometry.AdjustValues[2]) / AdjustScale;
		}
		float inset = headWidth - shaftWidth / 2f;
		return new RectangleF
		{
			X = bounds.X + headLength - inset,
			Y = bounds.Bottom - headWidth - shaftWidth / 2f,
			Height = shaftWidth,
			Width = bounds.Width - headLength - shaftWidth
		};
	}

	/// <summary>
	/// Unlike the other two methods, this one uses adjust values as fractions directly, without
	/// AdjustScale.
	/// </summary>
	internal static PointF[] BuildAdjustedPoints(RectangleF bounds, Geometry geometry)
	{
		PointF[] points;
		float left = bounds.X;
		float top = bounds.Y;
		float right = bounds.X + bounds.Width;
		float bottom = bounds.Y + bounds.Height;
		float width = bounds.Width;
		float height = bounds.Height;
		float minSide = Math.Min(width, height);
		float shaftWidth = minSide * 0.25f;
		float headWidth = minSide * 0.25f;
		float headLength = minSide * 0.25f;
		if (geometry != null && geometry.ShapeAdjustValues.Count > 2)
		{
			shaftWidth = minSide * (float)geometry.ShapeAdjustValues[0].Value;
			headWidth = minSide * (float)geometry.ShapeAdjustValues[1].Value;
			headLength = minSide * (float)geometry.ShapeAdjustValues[2].Value;
		}
		float inset = headWidth - shaftWidth / 2f;
		// With bounds (0, 0, 100, 80) and the defaults, the points are (80, 0), (60, 20), (20,
		// 40), (0, 60), (20, 80), (55, 70), (90, 45) and (100, 20): two head tips, two base
		// corners for each head, and in 5 and 6 the midpoints of each leg's outer edge.
		points = new PointF[8];
		points[0] = new PointF(right - headWidth, top);
		points[1] = new PointF(right - 2f * headWidth, top + headLength);
		points[2] = new PointF(left + headLength, bottom - 2f * headWidth);
		points[3] = new PointF(left, bottom - headWidth);
		points[4] = new PointF(points[2].X, bottom);
		points[5] = new PointF(left + headLength + (width - headLength - inset) / 2f, bottom - inset);
		points[6] = new PointF(right - inset, top + headLength + (height - headLength - inset) / 2f);
		points[7] = new PointF(right, points[1].Y);
		return points;
	}
}
