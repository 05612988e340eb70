/*
 * Computes layout rectangles for a shape held in an itc, growing its frame so adjustment handle
 * positions fit inside, and holds the line, circle and point helpers that support this. Many of
 * the bounds methods follow one path: read buyr entries from GetFrame() scaled by width or height,
 * or fixed fractions of the size when there is no frame, add whatever lies outside 0..size to the
 * width or height, then inflate by half of berj from GetRightHandle(). GetRotatedPolygonBounds and
 * GetLinePathBounds instead mirror and rotate points with a Matrix about the shape centre and
 * measure a GraphicsPath. UpdateConnectionPoints is the only method that writes back, storing
 * points into xbd and xbe on the argument.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal partial struct ShapeGeometry
{
	/// <summary>
	/// A fresh default ShapeGeometry is used only to call CreateFillWrapper with the flag; that
	/// result and the incoming brush go to ApplyColorTransform, whose return value is passed
	/// straight back.
	/// </summary>
	internal static Brush ResolveBrush(Brush c, bool e)
	{
		ShapeGeometry geometry = default(ShapeGeometry);
		return ApplyColorTransform(c, geometry.CreateFillWrapper(e));
	}

	/// <summary>
	/// Two handles: buyr[1] and buyr[3] are scaled by width and widen the box, while buyr[0] and
	/// buyr[2] are scaled by height and heighten it, whatever the local names say. Fallback example
	/// with width 120 and height 80: the width-scaled values are -10 and about -46, so width grows
	/// by about 46; the height-scaled values are 15 and 90, so height grows by 10, giving about 166
	/// by 90 before inflating.
	/// </summary>
	internal static RectangleF GetRectBounds(itc c)
	{
		float left = 0f;
		float top = 0f;
		float right = 0f;
		float bottom = 0f;
		if (c.GetFrame() != null)
		{
			// Frame values are divided by 100000 and multiplied by a dimension, so 50000 places a
			// handle at half of it and negative or above 100000 places it outside the shape.
			left = Convert.ToSingle(c.GetFrame().buyr[0]) / 100000f * c.GetHeight();
			top = Convert.ToSingle(c.GetFrame().buyr[1]) / 100000f * c.GetWidth();
			right = Convert.ToSingle(c.GetFrame().buyr[2]) / 100000f * c.GetHeight();
			bottom = Convert.ToSingle(c.GetFrame().buyr[3]) / 100000f * c.GetWidth();
		}
		else
		{
			// Without a frame, fixed fractions of the shape's own size stand in for the handle
			// positions.
			left = 0.1875f * c.GetHeight();
			top = -0.08333f * c.GetWidth();
			right = 1.125f * c.GetHeight();
			bottom = -0.38333f * c.GetWidth();
		}
		float x = 0f;
		float num = top;
		float num2 = bottom;
		float num4 = (num > num2) ? num2 : num;
		float num5 = (num < num2) ? num2 : num;
		// Only the part beyond 0..width counts: a handle inside adds nothing, and handles past
		// both edges add both overshoots.
		if (num4 < 0f)
		{
			x += 0f - num4;
		}
		if (num5 > c.GetWidth())
		{
			x += num5 - c.GetWidth();
		}
		float y = 0f;
		float num6 = left;
		float num7 = right;
		float num8 = (num6 > num7) ? num7 : num6;
		float num9 = (num6 < num7) ? num7 : num6;
		if (num8 < 0f)
		{
			y += 0f - num8;
		}
		if (num9 > c.GetHeight())
		{
			y += num9 - c.GetHeight();
		}
		// The origin stays at left/top even when the overshoot is on the negative side; Inflate
		// then adds half of berj on every side, so width and height each grow by the whole berj
		// value.
		RectangleF result = new RectangleF(c.GetLeft(), c.GetTop(), c.GetWidth() + x, c.GetHeight() + y);
		result.Inflate(c.GetRightHandle().berj() / 2f, c.GetRightHandle().berj() / 2f);
		return result;
	}

	/// <summary>
	/// Builds four local points (origin, the far corner and two handles), mirrors and rotates them
	/// about the shape centre, and returns the polygon's bounding box in page coordinates as the
	/// only element of an ArrayList, without the berj inflation the other methods add.
	/// </summary>
	internal static ArrayList GetRotatedPolygonBounds(itc c)
	{
		float val = 0f;
		float val2 = 0f;
		float val3 = 0f;
		float val4 = 0f;
		if (c.GetFrame() != null)
		{
			val = Convert.ToSingle(c.GetFrame().buyr[0]) / 100000f * c.GetHeight();
			val2 = Convert.ToSingle(c.GetFrame().buyr[1]) / 100000f * c.GetWidth();
			val3 = Convert.ToSingle(c.GetFrame().buyr[2]) / 100000f * c.GetHeight();
			val4 = Convert.ToSingle(c.GetFrame().buyr[3]) / 100000f * c.GetWidth();
		}
		else
		{
			val = 0.1875f * c.GetHeight();
			val2 = -0.08333f * c.GetWidth();
			val3 = 1.125f * c.GetHeight();
			val4 = -0.38333f * c.GetWidth();
		}
		float x = val2;
		float y = val;
		float x2 = val4;
		float y2 = val3;
		PointF pointF = new PointF(0f, 0f);
		// The centre serves both as the mirror line and as the rotation pivot.
		PointF pointF2 = new PointF(c.GetWidth() / 2f, c.GetHeight() / 2f);
		PointF[] array = new PointF[4];
		array[0] = pointF;
		array[1] = new PointF(pointF.X + c.GetWidth(), pointF.Y + c.GetHeight());
		array[2] = new PointF(x, y);
		array[3] = new PointF(x2, y2);
		PointF[] pts = array;
		// A scale of -1 with a translation of twice the centre reflects a coordinate to 2c - x;
		// with width 100 the centre is 50, so x = 10 becomes 90.
		Matrix matrix = new Matrix(c.IsPrinted() ? (-1) : 1, 0f, 0f, c.IsLocked2() ? (-1) : 1, c.IsPrinted() ? (pointF2.X * 2f) : 0f, c.IsLocked2() ? (pointF2.Y * 2f) : 0f);
		// The angle is negated when exactly one of the two flags is set; with both set, the two
		// mirrors together equal a half turn and the sign is kept.
		matrix.RotateAt((float)(c.IsPrinted() ^ c.IsLocked2() ? (-c.GetRotation()) : c.GetRotation()), pointF2);
		matrix.TransformPoints(pts);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddPolygon(pts);
		// The path and matrix are disposed once the box is read; adding left and top moves it to
		// page coordinates, and subtracting pointF changes nothing because it is the origin.
		RectangleF rect = graphicsPath.GetBounds();
		graphicsPath.Dispose();
		matrix.Dispose();
		rect.X += c.GetLeft() - pointF.X;
		rect.Y += c.GetTop() - pointF.Y;
		return new ArrayList
		{
			rect
		};
	}

	/// <summary>
	/// Works in page coordinates: three handle points plus the two frame corners are mirrored and
	/// rotated about the absolute centre, joined as connected lines, measured by
	/// RectangleHelper.vca and inflated by half of berj on each side.
	/// </summary>
	internal static ArrayList GetLinePathBounds(itc c)
	{
		float val = 0f;
		float val2 = 0f;
		float val3 = 0f;
		float val4 = 0f;
		float val5 = 0f;
		float val6 = 0f;
		if (c.GetFrame() != null)
		{
			// Each handle takes an odd buyr index times width as X and the even index below it
			// times height as Y: pairs (5,4), (1,0) and (3,2).
			val = Convert.ToSingle(c.GetFrame().buyr[5]) / 100000f * c.GetWidth();
			val2 = Convert.ToSingle(c.GetFrame().buyr[4]) / 100000f * c.GetHeight();
			val3 = Convert.ToSingle(c.GetFrame().buyr[1]) / 100000f * c.GetWidth();
			val4 = Convert.ToSingle(c.GetFrame().buyr[0]) / 100000f * c.GetHeight();
			val5 = Convert.ToSingle(c.GetFrame().buyr[3]) / 100000f * c.GetWidth();
			val6 = Convert.ToSingle(c.GetFrame().buyr[2]) / 100000f * c.GetHeight();
		}
		else
		{
			val = -0.46667f * c.GetWidth();
			val2 = 1.125f * c.GetHeight();
			val3 = -0.08333f * c.GetWidth();
			val4 = 0.1875f * c.GetHeight();
			val5 = -0.16667f * c.GetWidth();
			val6 = 0.1875f * c.GetHeight();
		}
		// Because the points here are absolute, the centre and the mirror translation of twice the
		// centre are absolute too.
		float x = c.GetLeft() + c.GetWidth() / 2f;
		float y = c.GetTop() + c.GetHeight() / 2f;
		bool flag = c.IsPrinted();
		bool flag2 = c.IsLocked2();
		Matrix matrix = new Matrix(flag ? (-1) : 1, 0f, 0f, flag2 ? (-1) : 1, flag ? (x * 2f) : 0f, flag2 ? (y * 2f) : 0f);
		// The pivot goes through DrawingUtils.KeepSize while the mirror translation uses the raw
		// centre.
		matrix.RotateAt((float)(flag ^ flag2 ? (-c.GetRotation()) : c.GetRotation()), new PointF(DrawingUtils.KeepSize(x), DrawingUtils.KeepSize(y)));
		// Points are added in this order, handles first and the two corners last, so the lines
		// connect them in that sequence.
		PointF[] pts = new PointF[5]
		{
			new PointF(c.GetLeft() + val, c.GetTop() + val2),
			new PointF(c.GetLeft() + val3, c.GetTop() + val4),
			new PointF(c.GetLeft() + val5, c.GetTop() + val6),
			new PointF(c.GetLeft(), c.GetTop()),
			new PointF(c.GetLeft() + c.GetWidth(), c.GetTop() + c.GetHeight())
		};
		matrix.TransformPoints(pts);
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddLines(pts);
		RectangleF rectangleF = RectangleHelper.vca(graphicsPath);
		graphicsPath.Dispose();
		matrix.Dispose();
		rectangleF.Inflate(c.GetRightHandle().berj() / 2f, c.GetRightHandle().berj() / 2f);
		return new ArrayList
		{
			rectangleF
		};
	}

	/// <summary>
	/// Same extension rule as GetRectBounds but over three handles using the pairs (5,4), (1,0) and
	/// (3,2). Fallback example with a 100 by 100 shape: X values -46.667, -8.333 and -16.667 give a
	/// minimum of -46.667, so width becomes 146.667; Y values 112.5, 18.75 and 18.75 exceed 100 by
	/// 12.5, so height becomes 112.5.
	/// </summary>
	internal static RectangleF GetBoundsWithOffsets(itc c)
	{
		float x = 0f;
		float val = 0f;
		float val2 = 0f;
		float val3 = 0f;
		float val4 = 0f;
		float val5 = 0f;
		if (c.GetFrame() != null)
		{
			x = Convert.ToSingle(c.GetFrame().buyr[5]) / 100000f * c.GetWidth();
			val = Convert.ToSingle(c.GetFrame().buyr[4]) / 100000f * c.GetHeight();
			val2 = Convert.ToSingle(c.GetFrame().buyr[1]) / 100000f * c.GetWidth();
			val3 = Convert.ToSingle(c.GetFrame().buyr[0]) / 100000f * c.GetHeight();
			val4 = Convert.ToSingle(c.GetFrame().buyr[3]) / 100000f * c.GetWidth();
			val5 = Convert.ToSingle(c.GetFrame().buyr[2]) / 100000f * c.GetHeight();
		}
		else
		{
			x = -0.46667f * c.GetWidth();
			val = 1.125f * c.GetHeight();
			val2 = -0.08333f * c.GetWidth();
			val3 = 0.1875f * c.GetHeight();
			val4 = -0.16667f * c.GetWidth();
			val5 = 0.1875f * c.GetHeight();
		}
		float x2 = 0f;
		float x3 = x;
		float x4 = val2;
		float x5 = val4;
		// The nested conditionals take the smaller of x3 and x4 and then the smaller of that and
		// x5, the minimum of three; the next line takes the maximum the same way.
		float num3 = (x5 > ((x3 > x4) ? x4 : x3)) ? ((x3 > x4) ? x4 : x3) : x5;
		float num5 = (x5 < ((x3 < x4) ? x4 : x3)) ? ((x3 < x4) ? x4 : x3) : x5;
		if (num3 < 0f)
		{
			x2 += 0f - num3;
		}
		if (num5 > c.GetWidth())
		{
			x2 += num5 - c.GetWidth();
		}
		float y = 0f;
		float y2 = val;
		float y3 = val3;
		float y4 = val5;
		float num8 = (y4 > ((y2 > y3) ? y3 : y2)) ? ((y2 > y3) ? y3 : y2) : y4;
		float num10 = (y4 < ((y2 < y3) ? y3 : y2)) ? ((y2 < y3) ? y3 : y2) : y4;
		if (num8 < 0f)
		{
			y += 0f - num8;
		}
		if (num10 > c.GetHeight())
		{
			y += num10 - c.GetHeight();
		}
		// As in GetRectBounds, only width and height grow; X and Y stay at the shape's left and
		// top.
		RectangleF result = new RectangleF(c.GetLeft(), c.GetTop(), c.GetWidth() + x2, c.GetHeight() + y);
		result.Inflate(c.GetRightHandle().berj() / 2f, c.GetRightHandle().berj() / 2f);
		return result;
	}

	/// <summary>
	/// Four handles, pairs (1,0), (3,2), (5,4) and (7,6). Fallback with a 100 by 100 shape: X
	/// values -8.333, -16.667, -16.667 and -8.333 add 16.667 to the width; Y values 18.75, 18.75,
	/// 100 and 112.963 add 12.963 to the height.
	/// </summary>
	internal static RectangleF GetAdjustedBounds(itc c)
	{
		float x = 0f;
		float val = 0f;
		float val2 = 0f;
		float val3 = 0f;
		float val4 = 0f;
		float val5 = 0f;
		float val6 = 0f;
		float val7 = 0f;
		if (c.GetFrame() != null)
		{
			x = Convert.ToSingle(c.GetFrame().buyr[1]) / 100000f * c.GetWidth();
			val = Convert.ToSingle(c.GetFrame().buyr[0]) / 100000f * c.GetHeight();
			val2 = Convert.ToSingle(c.GetFrame().buyr[3]) / 100000f * c.GetWidth();
			val3 = Convert.ToSingle(c.GetFrame().buyr[2]) / 100000f * c.GetHeight();
			val4 = Convert.ToSingle(c.GetFrame().buyr[5]) / 100000f * c.GetWidth();
			val5 = Convert.ToSingle(c.GetFrame().buyr[4]) / 100000f * c.GetHeight();
			val6 = Convert.ToSingle(c.GetFrame().buyr[7]) / 100000f * c.GetWidth();
			val7 = Convert.ToSingle(c.GetFrame().buyr[6]) / 100000f * c.GetHeight();
		}
		else
		{
			x = -0.08333f * c.GetWidth();
			val = 0.1875f * c.GetHeight();
			val2 = -0.16667f * c.GetWidth();
			val3 = 0.1875f * c.GetHeight();
			val4 = -0.16667f * c.GetWidth();
			val5 = c.GetHeight();
			val6 = -0.08333f * c.GetWidth();
			val7 = 1.12963f * c.GetHeight();
		}
		float x2 = 0f;
		float x3 = x;
		float x4 = val2;
		float x5 = val4;
		float x6 = val6;
		float x8 = (x5 > ((x3 > x4) ? x4 : x3)) ? ((x3 > x4) ? x4 : x3) : x5;
		x8 = (x6 > x8) ? x8 : x6;
		float num12 = (x5 < ((x3 < x4) ? x4 : x3)) ? ((x3 < x4) ? x4 : x3) : x5;
		num12 = (x6 < num12) ? num12 : x6;
		if (x8 < 0f)
		{
			x2 += 0f - x8;
		}
		if (num12 > c.GetWidth())
		{
			x2 += num12 - c.GetWidth();
		}
		float y = 0f;
		float y2 = val;
		float y3 = val3;
		float y4 = val5;
		float y5 = val7;
		float y7 = (y4 > ((y2 > y3) ? y3 : y2)) ? ((y2 > y3) ? y3 : y2) : y4;
		y7 = (y5 > y7) ? y7 : y5;
		float num24 = (y4 < ((y2 < y3) ? y3 : y2)) ? ((y2 < y3) ? y3 : y2) : y4;
		num24 = (y5 < num24) ? num24 : y5;
		if (y7 < 0f)
		{
			y += 0f - y7;
		}
		if (num24 > c.GetHeight())
		{
			y += num24 - c.GetHeight();
		}
		RectangleF result = new RectangleF(c.GetLeft(), c.GetTop(), c.GetWidth() + x2, c.GetHeight() + y);
		result.Inflate(c.GetRightHandle().berj() / 2f, c.GetRightHandle().berj() / 2f);
		return result;
	}

	/// <summary>
	/// Unlike the version above, the origin moves to the leftmost or topmost handle when that
	/// handle is negative. The width still counts both overshoots, so a handle at -10 moves X to
	/// left-10 and adds 10 to the width. X and Y stay the shape left and top when no handle is
	/// negative.
	/// </summary>
	internal static RectangleF GetInflatedBounds(itc c)
	{
		float x = 0f;
		float val = 0f;
		float val2 = 0f;
		float val3 = 0f;
		float val4 = 0f;
		float val5 = 0f;
		float val6 = 0f;
		float val7 = 0f;
		// Starts at left/top with zero size; X and Y are replaced only by a negative handle, and
		// width and height are assigned after each axis pass.
		RectangleF result = new RectangleF(c.GetLeft(), c.GetTop(), 0f, 0f);
		if (c.GetFrame() != null)
		{
			x = Convert.ToSingle(c.GetFrame().buyr[1]) / 100000f * c.GetWidth();
			val = Convert.ToSingle(c.GetFrame().buyr[0]) / 100000f * c.GetHeight();
			val2 = Convert.ToSingle(c.GetFrame().buyr[3]) / 100000f * c.GetWidth();
			val3 = Convert.ToSingle(c.GetFrame().buyr[2]) / 100000f * c.GetHeight();
			val4 = Convert.ToSingle(c.GetFrame().buyr[5]) / 100000f * c.GetWidth();
			val5 = Convert.ToSingle(c.GetFrame().buyr[4]) / 100000f * c.GetHeight();
			val6 = Convert.ToSingle(c.GetFrame().buyr[7]) / 100000f * c.GetWidth();
			val7 = Convert.ToSingle(c.GetFrame().buyr[6]) / 100000f * c.GetHeight();
		}
		else
		{
			x = -0.08333f * c.GetWidth();
			val = 0.1875f * c.GetHeight();
			val2 = -0.16667f * c.GetWidth();
			val3 = 0.1875f * c.GetHeight();
			val4 = -0.16667f * c.GetWidth();
			val5 = c.GetHeight();
			val6 = -0.08333f * c.GetWidth();
			val7 = 1.12963f * c.GetHeight();
		}
		float x2 = 0f;
		float x3 = x;
		float x4 = val2;
		float x5 = val4;
		float x6 = val6;
		float x8 = (x5 > ((x3 > x4) ? x4 : x3)) ? ((x3 > x4) ? x4 : x3) : x5;
		x8 = (x6 > x8) ? x8 : x6;
		float num12 = (x5 < ((x3 < x4) ? x4 : x3)) ? ((x3 < x4) ? x4 : x3) : x5;
		num12 = (x6 < num12) ? num12 : x6;
		if (x8 < 0f)
		{
			x2 += 0f - x8;
			// x8 is negative here, so with left 200 and x8 -16.667 the origin moves to 183.333.
			result.X = x8 + c.GetLeft();
		}
		if (num12 > c.GetWidth())
		{
			x2 += num12 - c.GetWidth();
		}
		result.Width = c.GetWidth() + x2;
		float y = 0f;
		float y2 = val;
		float y3 = val3;
		float y4 = val5;
		float y5 = val7;
		float y7 = (y4 > ((y2 > y3) ? y3 : y2)) ? ((y2 > y3) ? y3 : y2) : y4;
		y7 = (y5 > y7) ? y7 : y5;
		float num24 = (y4 < ((y2 < y3) ? y3 : y2)) ? ((y2 < y3) ? y3 : y2) : y4;
		num24 = (y5 < num24) ? num24 : y5;
		if (y7 < 0f)
		{
			y += 0f - y7;
			result.Y = y7 + c.GetTop();
		}
		if (num24 > c.GetHeight())
		{
			y += num24 - c.GetHeight();
		}
		result.Height = c.GetHeight() + y;
		result.Inflate(c.GetRightHandle().berj() / 2f, c.GetRightHandle().berj() / 2f);
		return result;
	}

	/// <summary>
	/// Reads the same buyr indices onto the same axes, with the same fallback fractions, as
	/// GetRectBounds, so both return the same rectangle for the same input.
	/// </summary>
	internal static RectangleF GetOffsetRectBounds(itc c)
	{
		float x = 0f;
		float val = 0f;
		float val2 = 0f;
		float val3 = 0f;
		if (c.GetFrame() != null)
		{
			x = Convert.ToSingle(c.GetFrame().buyr[1]) / 100000f * c.GetWidth();
			val = Convert.ToSingle(c.GetFrame().buyr[3]) / 100000f * c.GetWidth();
			val2 = Convert.ToSingle(c.GetFrame().buyr[0]) / 100000f * c.GetHeight();
			val3 = Convert.ToSingle(c.GetFrame().buyr[2]) / 100000f * c.GetHeight();
		}
		else
		{
			x = -0.08333f * c.GetWidth();
			val = -0.38333f * c.GetWidth();
			val2 = 0.1875f * c.GetHeight();
			val3 = 1.125f * c.GetHeight();
		}
		float x2 = 0f;
		float x3 = x;
		float x4 = val;
		float num3 = (x3 > x4) ? x4 : x3;
		float num4 = (x3 < x4) ? x4 : x3;
		if (num3 < 0f)
		{
			x2 += 0f - num3;
		}
		if (num4 > c.GetWidth())
		{
			x2 += num4 - c.GetWidth();
		}
		float y = 0f;
		float y2 = val2;
		float y3 = val3;
		float num7 = (y2 > y3) ? y3 : y2;
		float num8 = (y2 < y3) ? y3 : y2;
		if (num7 < 0f)
		{
			y += 0f - num7;
		}
		if (num8 > c.GetHeight())
		{
			y += num8 - c.GetHeight();
		}
		RectangleF result = new RectangleF(c.GetLeft(), c.GetTop(), c.GetWidth() + x2, c.GetHeight() + y);
		result.Inflate(c.GetRightHandle().berj() / 2f, c.GetRightHandle().berj() / 2f);
		return result;
	}

	/// <summary>
	/// The frame branch matches GetAdjustedBounds exactly; only the fallback fractions differ.
	/// </summary>
	internal static RectangleF GetPaddedBounds(itc c)
	{
		float x = 0f;
		float val = 0f;
		float val2 = 0f;
		float val3 = 0f;
		float val4 = 0f;
		float val5 = 0f;
		float val6 = 0f;
		float val7 = 0f;
		if (c.GetFrame() != null)
		{
			x = Convert.ToSingle(c.GetFrame().buyr[1]) / 100000f * c.GetWidth();
			val = Convert.ToSingle(c.GetFrame().buyr[0]) / 100000f * c.GetHeight();
			val2 = Convert.ToSingle(c.GetFrame().buyr[3]) / 100000f * c.GetWidth();
			val3 = Convert.ToSingle(c.GetFrame().buyr[2]) / 100000f * c.GetHeight();
			val4 = Convert.ToSingle(c.GetFrame().buyr[5]) / 100000f * c.GetWidth();
			val5 = Convert.ToSingle(c.GetFrame().buyr[4]) / 100000f * c.GetHeight();
			val6 = Convert.ToSingle(c.GetFrame().buyr[7]) / 100000f * c.GetWidth();
			val7 = Convert.ToSingle(c.GetFrame().buyr[6]) / 100000f * c.GetHeight();
		}
		else
		{
			// Fallback with a 100 by 100 shape: X values -8.333, -8.333, -16.667 and -8.918 still
			// give a minimum of -16.667, so the result matches GetAdjustedBounds unless the frame
			// is missing and these values change the extremes.
			x = -0.08333f * c.GetWidth();
			val = 0.1875f * c.GetHeight();
			val2 = -0.08333f * c.GetWidth();
			val3 = 0.1875f * c.GetHeight();
			val4 = -0.16667f * c.GetWidth();
			val5 = c.GetHeight();
			val6 = -0.08918f * c.GetWidth();
			val7 = 1.12963f * c.GetHeight();
		}
		float x2 = 0f;
		float x3 = x;
		float x4 = val2;
		float x5 = val4;
		float x6 = val6;
		float x8 = (x5 > ((x3 > x4) ? x4 : x3)) ? ((x3 > x4) ? x4 : x3) : x5;
		x8 = (x6 > x8) ? x8 : x6;
		float num12 = (x5 < ((x3 < x4) ? x4 : x3)) ? ((x3 < x4) ? x4 : x3) : x5;
		num12 = (x6 < num12) ? num12 : x6;
		if (x8 < 0f)
		{
			x2 += 0f - x8;
		}
		if (num12 > c.GetWidth())
		{
			x2 += num12 - c.GetWidth();
		}
		float y = 0f;
		float y2 = val;
		float y3 = val3;
		float y4 = val5;
		float y5 = val7;
		float y7 = (y4 > ((y2 > y3) ? y3 : y2)) ? ((y2 > y3) ? y3 : y2) : y4;
		y7 = (y5 > y7) ? y7 : y5;
		float num24 = (y4 < ((y2 < y3) ? y3 : y2)) ? ((y2 < y3) ? y3 : y2) : y4;
		num24 = (y5 < num24) ? num24 : y5;
		if (y7 < 0f)
		{
			y += 0f - y7;
		}
		if (num24 > c.GetHeight())
		{
			y += num24 - c.GetHeight();
		}
		RectangleF result = new RectangleF(c.GetLeft(), c.GetTop(), c.GetWidth() + x2, c.GetHeight() + y);
		result.Inflate(c.GetRightHandle().berj() / 2f, c.GetRightHandle().berj() / 2f);
		return result;
	}

	/// <summary>
	/// Moves the origin to a negative handle as GetInflatedBounds does, but takes its fallback
	/// fractions from GetPaddedBounds.
	/// </summary>
	internal static RectangleF GetPaddedInflatedBounds(itc c)
	{
		float x = 0f;
		float val = 0f;
		float val2 = 0f;
		float val3 = 0f;
		float val4 = 0f;
		float val5 = 0f;
		float val6 = 0f;
		float val7 = 0f;
		RectangleF result = new RectangleF(c.GetLeft(), c.GetTop(), 0f, 0f);
		if (c.GetFrame() != null)
		{
			x = Convert.ToSingle(c.GetFrame().buyr[1]) / 100000f * c.GetWidth();
			val = Convert.ToSingle(c.GetFrame().buyr[0]) / 100000f * c.GetHeight();
			val2 = Convert.ToSingle(c.GetFrame().buyr[3]) / 100000f * c.GetWidth();
			val3 = Convert.ToSingle(c.GetFrame().buyr[2]) / 100000f * c.GetHeight();
			val4 = Convert.ToSingle(c.GetFrame().buyr[5]) / 100000f * c.GetWidth();
			val5 = Convert.ToSingle(c.GetFrame().buyr[4]) / 100000f * c.GetHeight();
			val6 = Convert.ToSingle(c.GetFrame().buyr[7]) / 100000f * c.GetWidth();
			val7 = Convert.ToSingle(c.GetFrame().buyr[6]) / 100000f * c.GetHeight();
		}
		else
		{
			x = -0.08333f * c.GetWidth();
			val = 0.1875f * c.GetHeight();
			val2 = -0.08333f * c.GetWidth();
			val3 = 0.1875f * c.GetHeight();
			val4 = -0.16667f * c.GetWidth();
			val5 = c.GetHeight();
			val6 = -0.08918f * c.GetWidth();
			val7 = 1.12963f * c.GetHeight();
		}
		float x2 = 0f;
		float x3 = x;
		float x4 = val2;
		float x5 = val4;
		float x6 = val6;
		float x8 = (x5 > ((x3 > x4) ? x4 : x3)) ? ((x3 > x4) ? x4 : x3) : x5;
		x8 = (x6 > x8) ? x8 : x6;
		float num12 = (x5 < ((x3 < x4) ? x4 : x3)) ? ((x3 < x4) ? x4 : x3) : x5;
		num12 = (x6 < num12) ? num12 : x6;
		if (x8 < 0f)
		{
			x2 += 0f - x8;
			result.X = x8 + c.GetLeft();
		}
		if (num12 > c.GetWidth())
		{
			x2 += num12 - c.GetWidth();
		}
		result.Width = c.GetWidth() + x2;
		float y = 0f;
		float y2 = val;
		float y3 = val3;
		float y4 = val5;
		float y5 = val7;
		float y7 = (y4 > ((y2 > y3) ? y3 : y2)) ? ((y2 > y3) ? y3 : y2) : y4;
		y7 = (y5 > y7) ? y7 : y5;
		float num24 = (y4 < ((y2 < y3) ? y3 : y2)) ? ((y2 < y3) ? y3 : y2) : y4;
		num24 = (y5 < num24) ? num24 : y5;
		if (y7 < 0f)
		{
			y += 0f - y7;
			result.Y = y7 + c.GetTop();
		}
		if (num24 > c.GetHeight())
		{
			y += num24 - c.GetHeight();
		}
		result.Height = c.GetHeight() + y;
		result.Inflate(c.GetRightHandle().berj() / 2f, c.GetRightHandle().berj() / 2f);
		return result;
	}

	/// <summary>
	/// Two values, buyr[0] times width and buyr[1] times height, are compared by magnitude with
	/// half the size, so they act as offsets from the centre and only the part past half the size
	/// adds room.
	/// </summary>
	internal static RectangleF GetCenteredBounds(itc c)
	{
		float num = c.GetWidth();
		float num2 = c.GetHeight();
		float val = 0f;
		float val2 = 0f;
		float val3 = 0f;
		float val4 = 0f;
		if (c.GetFrame() != null)
		{
			val = Convert.ToSingle(c.GetFrame().buyr[0]) / 100000f * num;
			val2 = Convert.ToSingle(c.GetFrame().buyr[1]) / 100000f * num2;
		}
		else
		{
			// Fallback with width 100 and height 72: X is -20.833, within 50, so nothing is added;
			// Y is 45, past 36, so height grows by 45 - 36 + 2 = 11 to 83 while Y stays at top
			// because 45 is positive.
			val = -0.20833f * num;
			val2 = 0.625f * num2;
		}
		if (Math.Abs(val) > num / 2f)
		{
			val3 = Math.Abs(val) - num / 2f;
		}
		else
		{
			val3 = 0f;
		}
		if (Math.Abs(val2) > num2 / 2f)
		{
			// The extra height/36 is added only when the vertical offset exceeds half the height.
			val4 = Math.Abs(val2) - num2 / 2f + num2 / 36f;
		}
		else
		{
			val4 = 0f;
		}
		float x;
		// The sign chooses the side: a negative offset moves the origin back by the overshoot, a
		// positive one leaves it and only the size grows.
		if (0f > val)
		{
			x = c.GetLeft() - val3;
		}
		else
		{
			x = c.GetLeft();
		}
		float y;
		if (0f > val2)
		{
			y = c.GetTop() - val4;
		}
		else
		{
			y = c.GetTop();
		}
		RectangleF result = new RectangleF(x, y, c.GetWidth() + val3, c.GetHeight() + val4);
		result.Inflate(c.GetRightHandle().berj() / 2f, c.GetRightHandle().berj() / 2f);
		return result;
	}

	/// <summary>
	/// (c,e) and (v,x) are the ends of a line, (g,i) a centre and o a length; the result is two
	/// points o apart through a circle of radius o/2. Example: line (0,0) to (10,10), centre (5,5),
	/// o 2 and y 0 give about (4.293,5.707) and (5.707,4.293), perpendicular to the line.
	/// </summary>
	private static PointF[] CalculateLineEndpoints(double c, double e, double g, double i, double o, double v, double x, double y)
	{
		// When the Y values differ by under 1 the line counts as horizontal, and the segment is
		// vertical through (g,i), which avoids a near-zero slope and its inverse.
		if (Math.Abs(x - e) < 1.0)
		{
			return new PointF[2]
			{
				new PointF((float)g, (float)(i - o / 2.0)),
				new PointF((float)g, (float)(i + o / 2.0))
			};
		}
		// When the X values differ by under 1 the line counts as vertical, and the segment is
		// horizontal, avoiding division by a near-zero run.
		if (Math.Abs(v - c) < 1.0)
		{
			return new PointF[2]
			{
				new PointF((float)(g - o / 2.0), (float)i),
				new PointF((float)(g + o / 2.0), (float)i)
			};
		}
		// c2 and e2 are the line's slope and intercept; num is the perpendicular slope and i2 the
		// intercept of the perpendicular through (g,i).
		double c2 = (x - e) / (v - c);
		double e2 = e - c2 * c;
		double num = -1.0 / c2;
		double i2 = i - num * g;
		double num2;
		double c3;
		double a;
		double b2;
		// With y zero the segment is centred on (g,i) itself, perpendicular to the line.
		if (y == 0.0)
		{
			double[] array = SolveCircleLineIntersection(num, i2, g, i, o / 2.0);
			num2 = array[0];
			c3 = array[1];
			a = array[2];
			b2 = array[3];
		}
		else
		{
			// Otherwise the line is first cut by the circle about (g,i); the root whose X lies
			// between c and v and the root whose Y lies between e and x are picked independently,
			// and the perpendicular segment is centred on that point.
			double[] array2 = SolveCircleLineIntersection(c2, e2, g, i, o / 2.0);
			num2 = array2[0];
			c3 = array2[1];
			double b = array2[2];
			double num3 = array2[3];
			double num4 = (!IsWithinRange(num2, c, v)) ? b : num2;
			double num5 = (!IsWithinRange(c3, e, x)) ? num3 : c3;
			double c4 = num5 - num * num4;
			double[] array3 = SolveCircleLineIntersection(num, c4, num4, num5, o / 2.0);
			num2 = array3[0];
			c3 = array3[1];
			a = array3[2];
			b2 = array3[3];
		}
		return new PointF[2]
		{
			new PointF((float)num2, (float)c3),
			new PointF((float)a, (float)b2)
		};
	}

	/// <summary>
	/// Inclusive test that accepts the bounds in either order, so 5 is in range for (10, 0). A NaN
	/// value fails both comparisons and returns true.
	/// </summary>
	internal static bool IsWithinRange(double c, double e, double g)
	{
		double num = Math.Min(e, g);
		double num2 = Math.Max(e, g);
		if (c < num || c > num2)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Intersects the line y = c*x + e with the circle of centre (g,i) and radius o by solving the
	/// quadratic found by substituting the line into the circle equation; returns x1, y1, x2, y2.
	/// </summary>
	internal static double[] SolveCircleLineIntersection(double c, double e, double g, double i, double o)
	{
		double num = 1.0 + c * c;
		double num2 = 2.0 * c * e - 2.0 * g - 2.0 * i * c;
		double num3 = g * g + i * i + e * e - o * o - 2.0 * i * e;
		// The leading term 1 + c*c is always positive, so the first root is never larger than the
		// second; a line that misses the circle gives a negative discriminant, Math.Sqrt returns
		// NaN, and every result becomes NaN.
		double num4 = (0.0 - num2 - Math.Sqrt(num2 * num2 - 4.0 * num * num3)) / (2.0 * num);
		double num5 = (0.0 - num2 + Math.Sqrt(num2 * num2 - 4.0 * num * num3)) / (2.0 * num);
		double num6 = c * num4 + e;
		double num7 = c * num5 + e;
		return new double[4] { num4, num6, num5, num7 };
	}

	/// <summary>
	/// Takes the minimum and maximum of all points, keeping X and Y at the minimum corner; an empty
	/// array leaves everything at zero and yields (0,0,1,1).
	/// </summary>
	internal static RectangleF GetPointsBounds(PointF[] c)
	{
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		if (c.Length > 0)
		{
			num = c[0].X;
			num2 = c[0].X;
			num3 = c[0].Y;
			num4 = c[0].Y;
		}
		for (int i = 1; i < c.Length; i++)
		{
			PointF pointF = c[i];
			if (pointF.X < num)
			{
				num = pointF.X;
			}
			if (pointF.X > num2)
			{
				num2 = pointF.X;
			}
			if (pointF.Y < num3)
			{
				num3 = pointF.Y;
			}
			if (pointF.Y > num4)
			{
				num4 = pointF.Y;
			}
		}
		float x = num;
		float y = num3;
		// The small tolerance stops float noise rounding up: a span of 10.000001 gives 10, while
		// 10.3 gives 11. A zero result, including a single point, becomes 1 so the rectangle is
		// never empty.
		float width = (float)Math.Ceiling(num2 - num - 1E-05);
		if ((double)width == 0.0)
		{
			width = 1f;
		}
		float height = (float)Math.Ceiling(num4 - num3 - 1E-05);
		if ((double)height == 0.0)
		{
			height = 1f;
		}
		return new RectangleF(x, y, width, height);
	}

	/// <summary>
	/// Removes null entries from the caller's list in place, then copies the rest into an array;
	/// any remaining element that is not a PointF makes the cast throw InvalidCastException.
	/// </summary>
	internal static PointF[] ToPointArray(ArrayList c)
	{
		for (int i = 0; i < c.Count; i++)
		{
			if (c[i] == null)
			{
				c.RemoveAt(i);
				// Stepping back after RemoveAt rechecks the element that moved into this index, so
				// consecutive nulls are all removed.
				i--;
			}
		}
		PointF[] array = new PointF[c.Count];
		for (int j = 0; j < c.Count; j++)
		{
			array[j] = (PointF)c[j];
		}
		return array;
	}

	/// <summary>
	/// Stores the start point in xbd and the end point in xbe, at opposite corners of GetBounds()
	/// chosen by xau and pulled inward; it does nothing when bera() is true.
	/// </summary>
	internal static void UpdateConnectionPoints(itc c)
	{
		LineEndSettings lineEnd = c.GetRightHandle();
		if (lineEnd.bera())
		{
			return;
		}
		float num = lineEnd.berj();
		RectangleF bounds = c.GetBounds();
		float height = bounds.Height;
		bounds = c.GetBounds();
		// num2 is the angle of the diagonal and num4 its length; num5 and num6 are half of berj
		// times its sine and cosine, used as the inset when an end has no arrow.
		double num2 = Math.Atan((double)(height / bounds.Width));
		bounds = c.GetBounds();
		double num3 = Math.Pow((double)bounds.Width, 2.0);
		bounds = c.GetBounds();
		double num4 = Math.Sqrt(num3 + Math.Pow((double)bounds.Height, 2.0));
		double num5 = (double)(num / 2f) * Math.Sin(num2);
		double num6 = (double)(num / 2f) * Math.Cos(num2);
		double num7 = 0.0;
		ArrowKind arrowKind = lineEnd.berk();
		// The arrow length is berj for Triangle, Stealth, Open and Oval and √2 times berj for
		// Diamond; any other kind leaves 0, so an end with an arrow of such a kind stays on the
		// corner.
		switch (arrowKind)
		{
		case ArrowKind.Triangle:
		case ArrowKind.Stealth:
		case ArrowKind.Open:
			num7 = num;
			break;
		case ArrowKind.Diamond:
			num7 = Math.Sqrt(2.0) * (double)num;
			break;
		case ArrowKind.Oval:
			num7 = num;
			break;
		}
		bounds = c.GetBounds();
		// Splits the arrow length along the diagonal. Example: bounds 300 by 400, berj 10 and
		// Triangle give a diagonal of 500 and offsets 6 and 8; with None the inset is instead 4
		// and 3.
		double num8 = (double)bounds.Width * num7 / num4;
		bounds = c.GetBounds();
		double num9 = (double)bounds.Height * num7 / num4;
		double num10;
		double num14;
		double num13;
		double num15;
		// The start corner uses the left X for xau 1 or 2 and the top Y for xau 1 or 4, else right
		// and bottom: xau 1 starts top-left, 2 bottom-left, 3 bottom-right and 4 top-right.
		if (c.xau == 1 || c.xau == 2)
		{
			bounds = c.GetBounds();
			num10 = (double)bounds.X + num5;
			bounds = c.GetBounds();
			num14 = (double)bounds.X + num8;
		}
		else
		{
			bounds = c.GetBounds();
			num10 = (double)bounds.Right - num5;
			bounds = c.GetBounds();
			num14 = (double)bounds.Right - num8;
		}
		if (c.xau == 1 || c.xau == 4)
		{
			bounds = c.GetBounds();
			num13 = (double)bounds.Y + num6;
			bounds = c.GetBounds();
			num15 = (double)bounds.Y + num9;
		}
		else
		{
			bounds = c.GetBounds();
			num13 = (double)bounds.Bottom - num6;
			bounds = c.GetBounds();
			num15 = (double)bounds.Bottom - num9;
		}
		// berk decides the start point: None uses the half-width inset, any other kind the
		// diagonal offset.
		if (lineEnd.berk() == ArrowKind.None)
		{
			c.xbd = new PointF((float)num10, (float)num13);
		}
		else
		{
			c.xbd = new PointF((float)num14, (float)num15);
		}
		double num11 = 0.0;
		// The end uses bern instead of berk and the opposite corner: left X for xau 3 or 4 and top
		// Y for xau 3 or 2, so xau 1 ends bottom-right.
		arrowKind = lineEnd.bern();
		switch (arrowKind)
		{
		case ArrowKind.Triangle:
		case ArrowKind.Stealth:
		case ArrowKind.Open:
			num11 = num;
			break;
		case ArrowKind.Diamond:
			num11 = Math.Sqrt(2.0) * (double)num;
			break;
		case ArrowKind.Oval:
			num11 = num;
			break;
		}
		bounds = c.GetBounds();
		double num12 = (double)bounds.Width * num11 / num4;
		bounds = c.GetBounds();
		double num16 = (double)bounds.Height * num11 / num4;
		double num17;
		double num21;
		double num20;
		double num22;
		if (c.xau == 3 || c.xau == 4)
		{
			bounds = c.GetBounds();
			num17 = (double)bounds.X + num5;
			bounds = c.GetBounds();
			num21 = (double)bounds.X + num12;
		}
		else
		{
			bounds = c.GetBounds();
			num17 = (double)bounds.Right - num5;
			bounds = c.GetBounds();
			num21 = (double)bounds.Right - num12;
		}
		if (c.xau == 3 || c.xau == 2)
		{
			bounds = c.GetBounds();
			num20 = (double)bounds.Y + num6;
			bounds = c.GetBounds();
			num22 = (double)bounds.Y + num16;
		}
		else
		{
			bounds = c.GetBounds();
			num20 = (double)bounds.Bottom - num6;
			bounds = c.GetBounds();
			num22 = (double)bounds.Bottom - num16;
		}
		if (lineEnd.bern() == ArrowKind.None)
		{
			c.xbe = new PointF((float)num17, (float)num20);
		}
		else
		{
			c.xbe = new PointF((float)num21, (float)num22);
		}
	}

	/// <summary>
	/// Uses left/top with the size of GetRectangle(), builds paths with ShapePathBuilder.bfqm and
	/// returns the bounds of the first path through RectangleHelper.vca.
	/// </summary>
	internal static RectangleF GetPathBounds(itc c)
	{
		float x = c.GetLeft();
		float y = c.GetTop();
		RectangleF rectangleF = c.GetRectangle();
		float width = rectangleF.Width;
		rectangleF = c.GetRectangle();
		float height = rectangleF.Height;
		RectangleF rect = new RectangleF(x, y, width, height);
		GraphicsPath[] array = ShapePathBuilder.bfqm(c, rect);
		return RectangleHelper.vca(array[0]);
	}

	internal static RectangleF GetTextPathBounds(itc c)
	{
		float x = c.GetLeft();
		float y = c.GetTop();
		RectangleF rectangleF = c.GetRectangle();
		float width = rectangleF.Width;
		rectangleF = c.GetRectangle();
		float height = rectangleF.Height;
		// A zero width is replaced by GetShapeAdjustment on the shape before paths are built;
		// height is used even if it is zero.
		if (width == 0f)
		{
			width = (float)GetShapeAdjustment(c.shape, true);
		}
		RectangleF rect = new RectangleF(x, y, width, height);
		GraphicsPath[] array = AntiAliasedShape.BuildPaths(c, rect);
		return RectangleHelper.vca(array[0]);
	}

	/// <summary>
	/// Same as GetPathBounds except the paths come from ShapeDrawer2.BuildShapePaths.
	/// </summary>
	internal static RectangleF GetGlyphPathBounds(itc c)
	{
		float x = c.GetLeft();
		float y = c.GetTop();
		RectangleF rectangleF = c.GetRectangle();
		float width = rectangleF.Width;
		rectangleF = c.GetRectangle();
		float height = rectangleF.Height;
		RectangleF rect = new RectangleF(x, y, width, height);
		GraphicsPath[] array = ShapeDrawer2.BuildShapePaths(c, rect);
		return RectangleHelper.vca(array[0]);
	}
}
