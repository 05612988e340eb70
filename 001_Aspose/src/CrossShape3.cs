/*
 * Builds the outline of a four-arrow cross as one closed polygon: a centred box with a shaft
 * leaving each side, each shaft ending in an arrowhead whose tip touches the middle of that edge
 * of the rectangle. CreatePath first derives five sizes from the frame's adjust values, or from
 * fixed defaults when there is no frame or it has fewer than four values. It then places 32 points
 * and adds them with AddPolygon, which closes the outline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CrossShape3 : ShapeBase
{
	internal CrossShape3(RenderContext context, float width, float height, ShapeOptions2 options)
		: base(context, width, height, options)
	{
	}

	internal override GraphicsPath CreatePath(RectangleF rect)
	{
		GraphicsPath path = new GraphicsPath();
		PointF[] points = new PointF[32];
		float shaft = 0f;
		float headHalfWidth = 0f;
		float headLength = 0f;
		float boxHeight = 0f;
		float boxWidth = 0f;
		// Shaft width, head half-width and head length scale by the shorter side, so the arrows
		// keep their proportions on a non-square rect; the box scales by width and height
		// separately.
		float size = Math.Min(rect.Width, rect.Height);
		if (RenderContext2.GetFrame() != null)
		{
			// The list is used only with at least four values, since indices 0 to 3 are read.
			// Index 3 sets both box sides as the same fraction of width and height.
			if (RenderContext2.GetFrame().AdjustValues.Count > 3)
			{
				shaft = size * (Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale);
				headHalfWidth = size * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / ShapeScale;
				headLength = size * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[2]) / ShapeScale;
				boxHeight = rect.Height * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[3]) / ShapeScale;
				boxWidth = rect.Width * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[3]) / ShapeScale;
			}
			else
			{
				shaft = size * (18515f / ShapeScale);
				headHalfWidth = size * 18515f / ShapeScale;
				headLength = size * 18515f / ShapeScale;
				boxHeight = rect.Height * 48123f / ShapeScale;
				boxWidth = rect.Width * 48123f / ShapeScale;
			}
		}
		else
		{
			shaft = size * (18515f / ShapeScale);
			headHalfWidth = size * 18515f / ShapeScale;
			headLength = size * 18515f / ShapeScale;
			boxHeight = rect.Height * 48123f / ShapeScale;
			boxWidth = rect.Width * 48123f / ShapeScale;
		}

		float centerX = rect.X + rect.Width / 2f;
		float centerY = rect.Y + rect.Height / 2f;
		// The box is centred horizontally, and boxRight works out to boxLeft + boxWidth; for a 100
		// by 60 rect at the origin with boxWidth 50, boxLeft is 25 and boxRight is 75.
		float boxLeft = rect.X + (rect.Width - boxWidth) / 2f;
		float boxRight = rect.X + (rect.Width - (rect.Width - boxWidth) / 2f);
		float boxTop = rect.Y + (rect.Height - boxHeight) / 2f;
		float boxBottom = rect.Y + (rect.Height - boxHeight) / 2f + boxHeight;

		// Points run from the left tip over the top tip, the right tip and the bottom tip back to
		// the start, eight per arrow: tip, head corner, head-to-shaft step, shaft-to-box join, box
		// corner, then the same steps toward the next tip.
		points[0] = new PointF(rect.X, centerY);
		points[1] = new PointF(rect.X + headLength, centerY - headHalfWidth);
		points[2] = new PointF(rect.X + headLength, centerY - shaft / 2f);
		points[3] = new PointF(boxLeft, centerY - shaft / 2f);
		points[4] = new PointF(boxLeft, boxTop);
		points[5] = new PointF(centerX - shaft / 2f, boxTop);
		points[6] = new PointF(centerX - shaft / 2f, rect.Y + headLength);
		// rect.X + (rect.Width - 2 * headHalfWidth) / 2 equals centerX - headHalfWidth, the left
		// corner of the top arrowhead; with a rect 100 wide at x 0 and headHalfWidth 20 it is 30.
		points[7] = new PointF(rect.X + (rect.Width - 2f * headHalfWidth) / 2f, rect.Y + headLength);
		points[8] = new PointF(centerX, rect.Y);
		points[9] = new PointF(centerX + headHalfWidth, rect.Y + headLength);
		points[10] = new PointF(centerX + shaft / 2f, rect.Y + headLength);
		points[11] = new PointF(centerX + shaft / 2f, boxTop);
		points[12] = new PointF(boxRight, boxTop);
		points[13] = new PointF(boxRight, centerY - shaft / 2f);
		points[14] = new PointF(rect.X + rect.Width - headLength, centerY - shaft / 2f);
		points[15] = new PointF(rect.X + rect.Width - headLength, centerY - headHalfWidth);
		points[16] = new PointF(rect.X + rect.Width, centerY);
		points[17] = new PointF(rect.X + rect.Width - headLength, centerY + headHalfWidth);
		points[18] = new PointF(rect.X + rect.Width - headLength, centerY + shaft / 2f);
		points[19] = new PointF(boxRight, centerY + shaft / 2f);
		points[20] = new PointF(boxRight, boxBottom);
		points[21] = new PointF(centerX + shaft / 2f, boxBottom);
		points[22] = new PointF(centerX + shaft / 2f, rect.Y + rect.Height - headLength);
		points[23] = new PointF(centerX + headHalfWidth, rect.Y + rect.Height - headLength);
		points[24] = new PointF(centerX, rect.Y + rect.Height);
		points[25] = new PointF(rect.X + (rect.Width - 2f * headHalfWidth) / 2f, rect.Y + rect.Height - headLength);
		points[26] = new PointF(centerX - shaft / 2f, rect.Y + rect.Height - headLength);
		points[27] = new PointF(centerX - shaft / 2f, boxBottom);
		points[28] = new PointF(boxLeft, boxBottom);
		points[29] = new PointF(boxLeft, centerY + shaft / 2f);
		points[30] = new PointF(rect.X + headLength, centerY + shaft / 2f);
		points[31] = new PointF(rect.X + headLength, centerY + headHalfWidth);
		path.AddPolygon(points);
		return path;
	}
}
