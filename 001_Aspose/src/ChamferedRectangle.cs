/*
 * Builds the outline of a rectangle with cut corners and the smaller rectangle used when painting
 * it. GetOutline takes up to two cut sizes from the frame's buyr list and turns them into a
 * hexagon, an octagon or a plain rectangle. Each size is the shorter side times the buyr value
 * divided by ShapeScale, and RenderContext2.xau decides which corners each size cuts. Without a
 * frame, a fixed cut of 16% of the shorter side is used. Paint passes the rectangle from
 * GetInnerBounds, which turns the same cut sizes into insets, to the base lyf method.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ChamferedRectangle : ShapeBase
{
	internal ChamferedRectangle(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, options)
	{
	} //Constructor

	/// <summary>
	/// Returns a new GraphicsPath on every call, so disposing it is up to the caller. Both cut
	/// sizes start at 0, only nonzero values change the shape, and the branch is chosen by which of
	/// the two sizes is nonzero.
	/// </summary>
	internal override GraphicsPath GetOutline(RectangleF rect)
	{
		float firstRadius = 0;
		float secondRadius = 0;
		// points holds the six corners when one pair of corners is cut; octPoints holds the eight
		// corners when both pairs are cut.
		PointF[] points = new PointF[6];
		PointF[] octPoints = new PointF[8];
		GraphicsPath fill = new GraphicsPath();

		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().buyr.Count > 0)
			{
				// Scaling example: a 100 by 40 rect whose buyr[0] equals a quarter of ShapeScale
				// gives firstRadius = 40 * 0.25 = 10, so the cut depends only on the shorter side.
				firstRadius = Math.Min(rect.Width, rect.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
				// buyr[1] is read only when present; one value leaves secondRadius at 0.
				if (RenderContext2.GetFrame().buyr.Count > 1)
				{
					secondRadius = Math.Min(rect.Width, rect.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale;
				}
			}
			else
			{
				firstRadius = 0;
				secondRadius = 0;
			}
			// With only firstRadius, xau 1 and 4 cut the two top corners and xau 2 and 3 cut the
			// two bottom corners, while the other pair stays square.
			if (firstRadius != 0 && secondRadius == 0) // first radius only
			{
				switch (RenderContext2.xau)
				{
					case 1: // lpos = top
						points[0] = new PointF(firstRadius + rect.X, rect.Y); //TopLeft
						points[1] = new PointF(rect.Right - firstRadius, rect.Y); //TopRight
						points[2] = new PointF(rect.Right, firstRadius + rect.Y); //TopRightVertical
						points[3] = new PointF(rect.Right, rect.Bottom); //BottomRight
						points[4] = new PointF(rect.X, rect.Bottom); //BottomLeft
						points[5] = new PointF(rect.X, firstRadius + rect.Y); //BottomLeftVertical
						break;
					case 2: // lpos = left
						points[0] = new PointF(rect.X, rect.Y);
						points[1] = new PointF(rect.Right, rect.Y); //TopRight
						points[2] = new PointF(rect.Right, rect.Bottom - firstRadius); //TopRightVertical
						points[3] = new PointF(rect.Right - firstRadius, rect.Bottom); //BottomRight
						points[4] = new PointF(firstRadius + rect.X, rect.Bottom); //BottomLeft
						points[5] = new PointF(rect.X, rect.Bottom - firstRadius); //BottomLeftVertical
						break;
					case 3: // lpos = right
						points[0] = new PointF(rect.X, rect.Y); //TopLeft
						points[1] = new PointF(rect.Right, rect.Y); //TopRight
						points[2] = new PointF(rect.Right, rect.Bottom - firstRadius); //TopRightVertical
						points[3] = new PointF(rect.Right - firstRadius, rect.Bottom); //BottomRight
						points[4] = new PointF(firstRadius + rect.X, rect.Bottom); //BottomLeft
						points[5] = new PointF(rect.X, rect.Bottom - firstRadius); //BottomLeftVertical
						break;
					case 4: // lpos = bottom
						points[0] = new PointF(firstRadius + rect.X, rect.Y); //TopLeft
						points[1] = new PointF(rect.Right - firstRadius, rect.Y); //TopRight
						points[2] = new PointF(rect.Right, firstRadius + rect.Y); //TopRightVertical
						points[3] = new PointF(rect.Right, rect.Bottom); //BottomRight
						points[4] = new PointF(rect.X, rect.Bottom); //BottomLeft
						points[5] = new PointF(rect.X, firstRadius + rect.Y); //BottomLeftVertical
						break;
				}

				// The six lines run along the top edge, down the right side, back along the bottom
				// and up the left side, ending at points[0] to give one hexagon.
				fill.AddLine(points[0], points[1]);
				fill.AddLine(points[1], points[2]);
				fill.AddLine(points[2], points[3]);
				fill.AddLine(points[3], points[4]);
				fill.AddLine(points[4], points[5]);
				fill.AddLine(points[5], points[0]);
			}
			else if (firstRadius == 0 && secondRadius != 0) // second radius only
			{
				// With only secondRadius the pairs swap: xau 1 and 4 cut the two bottom corners
				// and xau 2 and 3 cut the two top corners.
				switch (RenderContext2.xau)
				{
					case 1: // lpos = top
						points[0] = new PointF(rect.X, rect.Y); //TopLeft
						points[1] = new PointF(rect.Right, rect.Y); //TopRight
						points[2] = new PointF(rect.Right, rect.Bottom - secondRadius); //TopRightVertical
						points[3] = new PointF(rect.Right - secondRadius, rect.Bottom); //BottomRight
						points[4] = new PointF(secondRadius + rect.X, rect.Bottom); //BottomLeft
						points[5] = new PointF(rect.X, rect.Bottom - secondRadius); //BottomLeftVertical
						break;
					case 2: // lpos = left
						points[0] = new PointF(secondRadius + rect.X, rect.Y); //TopLeft
						points[1] = new PointF(rect.Right - secondRadius, rect.Y); //TopRight
						points[2] = new PointF(rect.Right, secondRadius + rect.Y); //TopRightVertical
						points[3] = new PointF(rect.Right, rect.Bottom); //BottomRight
						points[4] = new PointF(rect.X, rect.Bottom); //BottomLeft
						points[5] = new PointF(rect.X, secondRadius + rect.Y); //BottomLeftVertical
						break;
					case 3: // lpos = right
						points[0] = new PointF(secondRadius + rect.X, rect.Y); //TopLeft
						points[1] = new PointF(rect.Right - secondRadius, rect.Y); //TopRight
						points[2] = new PointF(rect.Right, secondRadius + rect.Y); //TopRightVertical
						points[3] = new PointF(rect.Right, rect.Bottom); //BottomRight
						points[4] = new PointF(rect.X, rect.Bottom); //BottomLeft
						points[5] = new PointF(rect.X, secondRadius + rect.Y); //BottomLeftVertical
						break;
					case 4: // lpos = bottom
						points[0] = new PointF(rect.X, rect.Y); //TopLeft
						points[1] = new PointF(rect.Right, rect.Y); //TopRight
						points[2] = new PointF(rect.Right, rect.Bottom - secondRadius); //TopRightVertical
						points[3] = new PointF(rect.Right - secondRadius, rect.Bottom); //BottomRight
						points[4] = new PointF(secondRadius + rect.X, rect.Bottom); //BottomLeft
						points[5] = new PointF(rect.X, rect.Bottom - secondRadius); //BottomLeftVertical
						break;
				}

				fill.AddLine(points[0], points[1]);
				fill.AddLine(points[1], points[2]);
				fill.AddLine(points[2], points[3]);
				fill.AddLine(points[3], points[4]);
				fill.AddLine(points[4], points[5]);
				fill.AddLine(points[5], points[0]);
			}
			else if (firstRadius != 0 && secondRadius != 0) // both radii
			{
				// With both sizes every corner is cut: for xau 1 and 4 firstRadius cuts the top
				// pair and secondRadius the bottom pair, and xau 2 and 3 reverse this. Example: a
				// 100 by 40 rect at the origin with cuts 10 and 5 and xau 1 starts the top edge at
				// (10, 0) and ends the bottom edge at (5, 40).
				switch (RenderContext2.xau)
				{
					case 1: // lpos = top
						octPoints[0] = new PointF(firstRadius + rect.X, rect.Y); //TopLeft
						octPoints[1] = new PointF(rect.Right - firstRadius, rect.Y); //TopRight
						octPoints[2] = new PointF(rect.Right, firstRadius + rect.Y); //TopRightVertical
						octPoints[3] = new PointF(rect.Right, rect.Bottom - secondRadius); //bottomRightVertical
						octPoints[4] = new PointF(rect.Right - secondRadius, rect.Bottom); //BottomRight
						octPoints[5] = new PointF(secondRadius + rect.X, rect.Bottom); //BottomLeft
						octPoints[6] = new PointF(rect.X, rect.Bottom - secondRadius); //BottomLeftVertical
						octPoints[7] = new PointF(rect.X, firstRadius + rect.Y); //TopLeftVertical
						break;
					case 2: // lpos = left
						octPoints[0] = new PointF(secondRadius + rect.X, rect.Y); //TopLeft
						octPoints[1] = new PointF(rect.Right - secondRadius, rect.Y); //TopRight
						octPoints[2] = new PointF(rect.Right, secondRadius + rect.Y); //TopRightVertical
						octPoints[3] = new PointF(rect.Right, rect.Bottom - firstRadius); //bottomRightVertical
						octPoints[4] = new PointF(rect.Right - firstRadius, rect.Bottom); //BottomRight
						octPoints[5] = new PointF(firstRadius + rect.X, rect.Bottom); //BottomLeft
						octPoints[6] = new PointF(rect.X, rect.Bottom - firstRadius); //BottomLeftVertical
						octPoints[7] = new PointF(rect.X, secondRadius + rect.Y); //TopLeftVertical

						break;
					case 3: // lpos = right
						octPoints[0] = new PointF(secondRadius + rect.X, rect.Y); //TopLeft
						octPoints[1] = new PointF(rect.Right - secondRadius, rect.Y); //TopRight
						octPoints[2] = new PointF(rect.Right, secondRadius + rect.Y); //TopRightVertical
						octPoints[3] = new PointF(rect.Right, rect.Bottom - firstRadius); //bottomRightVertical
						octPoints[4] = new PointF(rect.Right - firstRadius, rect.Bottom); //BottomRight
						octPoints[5] = new PointF(firstRadius + rect.X, rect.Bottom); //BottomLeft
						octPoints[6] = new PointF(rect.X, rect.Bottom - firstRadius); //BottomLeftVertical
						octPoints[7] = new PointF(rect.X, secondRadius + rect.Y); //TopLeftVertical

						break;
					case 4: // lpos = bottom
						octPoints[0] = new PointF(firstRadius + rect.X, rect.Y); //TopLeft
						octPoints[1] = new PointF(rect.Right - firstRadius, rect.Y); //TopRight
						octPoints[2] = new PointF(rect.Right, firstRadius + rect.Y); //TopRightVertical
						octPoints[3] = new PointF(rect.Right, rect.Bottom - secondRadius); //bottomRightVertical
						octPoints[4] = new PointF(rect.Right - secondRadius, rect.Bottom); //BottomRight
						octPoints[5] = new PointF(secondRadius + rect.X, rect.Bottom); //BottomLeft
						octPoints[6] = new PointF(rect.X, rect.Bottom - secondRadius); //BottomLeftVertical
						octPoints[7] = new PointF(rect.X, firstRadius + rect.Y); //TopLeftVertical
						break;
				}

				// Eight lines trace the octagon in the same direction as the hexagon branches and
				// end back at octPoints[0].
				fill.AddLine(octPoints[0], octPoints[1]);
				fill.AddLine(octPoints[1], octPoints[2]);
				fill.AddLine(octPoints[2], octPoints[3]);
				fill.AddLine(octPoints[3], octPoints[4]);
				fill.AddLine(octPoints[4], octPoints[5]);
				fill.AddLine(octPoints[5], octPoints[6]);
				fill.AddLine(octPoints[6], octPoints[7]);
				fill.AddLine(octPoints[7], octPoints[0]);
			}
			else // No radius
			{
				// Reached when the frame has no buyr values or both scaled sizes come out as 0, so
				// the outline is the unchanged rectangle.
				fill.AddRectangle(rect);
			}
		}
		else
		{
			//Default rectangle with 16% corner cut
			firstRadius = Math.Min(rect.Width, rect.Height) * (float)0.16;
			// The frameless default cuts with firstRadius only, so it follows the single-size
			// layout: xau 1 and 4 cut the top corners and xau 2 and 3 the bottom corners. A 100 by
			// 40 rect gets a cut of 40 * 0.16 = 6.4.
			switch (RenderContext2.xau)
			{
				case 1: // lpos = top
					points[0] = new PointF(firstRadius + rect.X, rect.Y);
					points[1] = new PointF(rect.Right - firstRadius, rect.Y);
					points[2] = new PointF(rect.Right, firstRadius + rect.Y);
					points[3] = new PointF(rect.Right, rect.Bottom);
					points[4] = new PointF(rect.X, rect.Bottom);
					points[5] = new PointF(rect.X, firstRadius + rect.Y);
					break;
				case 2: // lpos = left
					points[0] = new PointF(rect.X, rect.Y);
					points[1] = new PointF(rect.Right, rect.Y);
					points[2] = new PointF(rect.Right, rect.Bottom - firstRadius);
					points[3] = new PointF(rect.Right - firstRadius, rect.Bottom);
					points[4] = new PointF(firstRadius + rect.X, rect.Bottom);
					points[5] = new PointF(rect.X, rect.Bottom - firstRadius);
					break;
				case 3: // lpos = right
					points[0] = new PointF(rect.X, rect.Y);
					points[1] = new PointF(rect.Right, rect.Y);
					points[2] = new PointF(rect.Right, rect.Bottom - firstRadius);
					points[3] = new PointF(rect.Right - firstRadius, rect.Bottom);
					points[4] = new PointF(firstRadius + rect.X, rect.Bottom);
					points[5] = new PointF(rect.X, rect.Bottom - firstRadius);
					break;
				case 4: // lpos = bottom
					points[0] = new PointF(firstRadius + rect.X, rect.Y);
					points[1] = new PointF(rect.Right - firstRadius, rect.Y);
					points[2] = new PointF(rect.Right, firstRadius + rect.Y);
					points[3] = new PointF(rect.Right, rect.Bottom);
					points[4] = new PointF(rect.X, rect.Bottom);
					points[5] = new PointF(rect.X, firstRadius + rect.Y);
					break;
			}

			fill.AddLine(points[0], points[1]);
			fill.AddLine(points[1], points[2]);
			fill.AddLine(points[2], points[3]);
			fill.AddLine(points[3], points[4]);
			fill.AddLine(points[4], points[5]);
			fill.AddLine(points[5], points[0]);
		}

		fill.CloseFigure();
		return fill;
	} //Method

	/// <summary>
	/// Paints the shape inside the inset rectangle from GetInnerBounds rather than the full
	/// rectangle from RenderContext2.
	/// </summary>
	internal override void Paint()
	{
		RectangleF bounds = GetInnerBounds(RenderContext2.GetRectangle());
		base.lyf(bounds);
	} //Method

	/// <summary>
	/// Shrinks rect by insets derived from the cut sizes and returns a new rectangle, or rect
	/// itself when no size is positive. A frame's buyr list is read exactly as GetOutline reads it.
	/// </summary>
	private RectangleF GetInnerBounds(RectangleF rect)
	{
		float radiusX, radiusY, secondRadius;
		float firstRadius = 0;
		secondRadius = 0;

		//if custom rounded rectangle size is specified
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().buyr.Count > 0)
			{
				firstRadius = Math.Min(rect.Width, rect.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[0]) / ShapeScale;
				if (RenderContext2.GetFrame().buyr.Count > 1)
				{
					secondRadius = Math.Min(rect.Width, rect.Height) * Convert.ToSingle(RenderContext2.GetFrame().buyr[1]) / ShapeScale;
				}
			}
			else
			{
				firstRadius = 0;
				secondRadius = 0;
			}
		}
		else // else use the normal 16% curvature Rounded Rectangle
		{
			// The frameless 16% cut is stored in secondRadius here, so below it feeds radiusY and
			// every inset that uses radiusY.
			secondRadius = Math.Min(rect.Width, rect.Height) * (float)0.16;
		}

		//Use normal default path
		if (firstRadius <= 0 && secondRadius <= 0)
			return rect;


		// Reached only when at least one size is positive; a frame with an empty buyr list or zero
		// values has already returned rect unchanged. Working on a copy leaves rect itself
		// unmodified.
		RectangleF bounds = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);

		// Each inset is half a cut size. Frameless example: a 100 by 40 rect gives secondRadius
		// 6.4, so radiusX = 0 and radiusY = 3.2.
		radiusX = firstRadius / 2;
		radiusY = secondRadius / 2;

		//readjust the path to fit in the width and height and radius
		{
			float lAdjSizeLeft, lAdjSizeRight, lAdjSizeBottom, lAdjSizeTop;
			lAdjSizeLeft = 0;
			lAdjSizeTop = 0;
			lAdjSizeRight = 0;
			lAdjSizeBottom = 0;

			// xau 1 and 4 take the right inset from radiusX and the bottom inset from radiusY;
			// every other xau value swaps those two. Left and top always take the larger half.
			// Continuing the frameless example with xau 1, left, top and bottom are 3.2 and right
			// is 0.
			if (RenderContext2.xau == 1 || RenderContext2.xau == 4)
			{
				lAdjSizeLeft = radiusX > radiusY ? radiusX : radiusY; // Math.Max
				lAdjSizeTop = radiusX > radiusY ? radiusX : radiusY; // Math.Max
				lAdjSizeRight = radiusX;
				lAdjSizeBottom = radiusY;
			}
			else
			{
				lAdjSizeLeft = radiusX > radiusY ? radiusX : radiusY;
				lAdjSizeTop = radiusX > radiusY ? radiusX : radiusY;
				lAdjSizeRight = radiusY;
				lAdjSizeBottom = radiusX;
			}

			//readjust bounds
			bounds.X += lAdjSizeLeft;
			// The left and right adjustments are taken from the width. Likewise, below, the
			// top and bottom adjustments are taken from the height. For example, in case 1 with
			// 10/5, the width shrinks by 20 and the height by 15.
			bounds.Width -= lAdjSizeLeft;
			bounds.Width -= lAdjSizeRight;

			// For that example the result has X + 3.2 and width 96.8, then Y + 3.2 and height 40 -
			// 6.4 = 33.6.
			bounds.Y += lAdjSizeTop;
			bounds.Height -= lAdjSizeTop;
			bounds.Height -= lAdjSizeBottom;
		}
		return bounds;
	} //Method
}//Class
