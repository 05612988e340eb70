/*
 * Builds the outline of a box with an attached arrow as one 11-point polygon. Four adjustments
 * come from the frame's buyr entries, with a scaled default for any adjustment that has no entry.
 * The shape is sized by RenderContext2's rectangle and placed at bucl, bucm. RenderContext2.xau
 * chooses whether the box sits on the left with the arrow pointing right, or is mirrored.
 * BuildPath also records a bounds rectangle, and UpdateBounds later passes it to lyf, so BuildPath
 * should run first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

#pragma warning disable CS1591 // Suppress XML comment warnings for internal classes
#pragma warning disable CS0108 // Suppress new keyword warnings
#pragma warning disable CS0114 // Suppress virtual method hiding warnings

internal sealed class CalloutShape6 : ShapeBase
{
	/// <summary>
	/// Starts as (x, y) with the renderer rectangle's size. Each BuildPath call replaces it with
	/// rectf, and for directions 1 and 2 narrows it again to the box part.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private RectangleF bounds;

	internal CalloutShape6(RenderContext context, float x, float y, ShapeRenderer2 renderer) 
		: base(context, x, y, renderer)
	{
		// Position comes from x and y, size from renderer.GetRectangle().
		bounds = new RectangleF(x, y, renderer.GetRectangle().Width, renderer.GetRectangle().Height);
	}

	internal override GraphicsPath BuildPath(RectangleF rectf)
	{
		bounds = new RectangleF(rectf.X, rectf.Y, rectf.Width, rectf.Height);
		// The shape is sized by the context rectangle, not by rectf; rectf only feeds bounds.
		float width = RenderContext2.GetRectangle().Width;
		float height = RenderContext2.GetRectangle().Height;
		float left = bucl;
		float top = bucm;
		float adjust1 = 0f;
		float adjust2 = 0f;
		float adjust3 = 0f;
		float adjust4 = 0f;
		// Each buyr entry is an IndexPair2 whose column names the adjustment it overrides and
		// whose row holds the raw value: 327 is adjust1, 328 adjust2, 329 adjust3 and 330 adjust4.
		// Width scales adjust1 and adjust3, height scales adjust2 and adjust4.
		int count = RenderContext2.GetFrame().buyr.Count;
		switch (count)
		{
		// With four entries the columns are not checked; the entries are taken by position.
		case 4:
			adjust1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
			adjust2 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
			adjust3 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetRow()) / ShapeScale;
			adjust4 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[3]).GetRow()) / ShapeScale;
			break;
		// For three entries, the column combination decides which single adjustment keeps its
		// default. Only ascending combinations are matched, and any other combination leaves all
		// four adjustments at 0.
		case 3:
			if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 328 && ((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetColumn() == 329)
			{
				adjust1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
				adjust2 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
				adjust3 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetRow()) / ShapeScale;
				adjust4 = height * 7905f / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 328 && ((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetColumn() == 330)
			{
				adjust1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
				adjust2 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
				adjust3 = width * 18106f / ShapeScale;
				adjust4 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetRow()) / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 329 && ((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetColumn() == 330)
			{
				adjust1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
				adjust2 = height * 5233f / ShapeScale;
				adjust3 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
				adjust4 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetRow()) / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 329 && ((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetColumn() == 330)
			{
				adjust1 = width * 14294f / ShapeScale;
				adjust2 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
				adjust3 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
				adjust4 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[2]).GetRow()) / ShapeScale;
			}
			break;
		// Two entries: the two matched columns take stored values and the other two adjustments
		// take their defaults.
		case 2:
			if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 328)
			{
				adjust1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
				adjust2 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
				adjust3 = width * 18106f / ShapeScale;
				adjust4 = height * 7905f / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
			{
				adjust1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
				adjust2 = height * 5233f / ShapeScale;
				adjust3 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
				adjust4 = height * 7905f / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 330)
			{
				adjust1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
				adjust2 = height * 5233f / ShapeScale;
				adjust3 = width * 18106f / ShapeScale;
				adjust4 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 329)
			{
				adjust1 = width * 14294f / ShapeScale;
				adjust2 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
				adjust3 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
				adjust4 = height * 7905f / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 330)
			{
				adjust1 = width * 14294f / ShapeScale;
				adjust2 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
				adjust3 = width * 18106f / ShapeScale;
				adjust4 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 329 && ((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetColumn() == 330)
			{
				adjust1 = width * 14294f / ShapeScale;
				adjust2 = height * 5233f / ShapeScale;
				adjust3 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
				adjust4 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[1]).GetRow()) / ShapeScale;
			}
			break;
		// One entry overrides only the adjustment named by its column; an unknown column leaves
		// all four at 0.
		case 1:
			if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 327)
			{
				adjust1 = width * (Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale);
				adjust2 = height * 5233f / ShapeScale;
				adjust3 = width * 18106f / ShapeScale;
				adjust4 = height * 7905f / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 328)
			{
				adjust1 = width * 14294f / ShapeScale;
				adjust2 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
				adjust3 = width * 18106f / ShapeScale;
				adjust4 = height * 7905f / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 329)
			{
				adjust1 = width * 14294f / ShapeScale;
				adjust2 = height * 5233f / ShapeScale;
				adjust3 = width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
				adjust4 = height * 7905f / ShapeScale;
			}
			else if (((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetColumn() == 330)
			{
				adjust1 = width * 14294f / ShapeScale;
				adjust2 = height * 5233f / ShapeScale;
				adjust3 = width * 18106f / ShapeScale;
				adjust4 = height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
			}
			break;
		// No entries, or more than four: every adjustment uses its default raw value (14294, 5233,
		// 18106, 7905), scaled the same way as stored values.
		default:
			adjust1 = width * 14294f / ShapeScale;
			adjust2 = height * 5233f / ShapeScale;
			adjust3 = width * 18106f / ShapeScale;
			adjust4 = height * 7905f / ShapeScale;
			break;
		}
		// The derived sizes simplify: shaftTop equals adjust4, headTop equals adjust2 and
		// headStart equals adjust3. Example: height 50 and adjust4 10 give shaftHeight 30 and
		// shaftTop 25 - 15 = 10.
		float shaftHeight = height - 2f * adjust4;
		float headOffset = height / 2f - adjust2;
		float headLength = width - adjust3;
		float boxWidth = adjust1;
		float headStart = width - headLength;
		float headTop = height / 2f - headOffset;
		float shaftTop = height / 2f - shaftHeight / 2f;
		GraphicsPath graphicsPath = new GraphicsPath();
		PointF[] array = new PointF[11];
		// Directions 1 and 2 put the box at the left edge with the arrow tip at the right middle.
		// Directions 3 and 4 mirror this, and any other value returns an empty path.
		switch (RenderContext2.xau)
		{
		case 1:
		case 2:
			// Points run clockwise from the box's top-left: along the box top, down to the shaft,
			// out to the head, to the tip, then back symmetrically along the bottom.
			array[0] = new PointF(left, top);
			array[1] = new PointF(left + boxWidth, top);
			array[2] = new PointF(left + boxWidth, top + shaftTop);
			array[3] = new PointF(left + headStart, top + shaftTop);
			array[4] = new PointF(left + headStart, top + headTop);
			array[5] = new PointF(left + width, top + height / 2f);
			array[6] = new PointF(left + headStart, top + height - headTop);
			array[7] = new PointF(left + headStart, top + height - shaftTop);
			array[8] = new PointF(left + boxWidth, top + height - shaftTop);
			array[9] = new PointF(left + boxWidth, top + height);
			array[10] = new PointF(left, top + height);
			graphicsPath.AddPolygon(array);
			// Only this branch narrows bounds to the box: width array[1].X - array[0].X, which is
			// boxWidth, and full height. In directions 3 and 4, bounds stays equal to rectf.
			bounds = new RectangleF(array[0], new SizeF(array[1].X - array[0].X, height));
			break;
		case 3:
		case 4:
			// Mirrored: the box spans width - boxWidth to width from left, the tip is at left, and
			// the head's base sits at headLength, which is width - adjust3.
			array[0] = new PointF(left + width - boxWidth, top);
			array[1] = new PointF(left + width, top);
			array[2] = new PointF(left + width, top + height);
			array[3] = new PointF(left + width - boxWidth, top + height);
			array[4] = new PointF(left + width - boxWidth, top + height - shaftTop);
			array[5] = new PointF(left + headLength, top + height - shaftTop);
			array[6] = new PointF(left + headLength, top + height - headTop);
			array[7] = new PointF(left, top + height / 2f);
			array[8] = new PointF(left + headLength, top + headTop);
			array[9] = new PointF(left + headLength, top + shaftTop);
			array[10] = new PointF(left + width - boxWidth, top + shaftTop);
			graphicsPath.AddPolygon(array);
			break;
		}
		return graphicsPath;
	}

	internal override void UpdateBounds()
	{
		// Passes whichever rectangle the constructor or the last BuildPath stored.
		lyf(bounds);
	}
}
#pragma warning restore CS1591
#pragma warning restore CS0108
#pragma warning restore CS0114
