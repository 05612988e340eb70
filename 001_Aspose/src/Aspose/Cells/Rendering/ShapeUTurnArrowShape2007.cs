/*
 * Builds the outline of a U-turn arrow: in its unflipped form, a left leg rising to a bend, a top
 * run, and a right leg coming down to an arrowhead, sized by five adjustment values scaled to the
 * shorter side. The constructor leaves the graphics transform alone. Instead, GenerateRoundedGraph
 * writes out each LineDrawType case as its own point sequence, and within each case picks rounded
 * bends, square bends, or a rounded outer bend with a square inner corner. GetConnectionPoints
 * works from the rectangle and the geometry alone, and returns five points derived from the same
 * measurements.
 */
using System;
using System.Drawing;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
	internal class ShapeUTurnArrowShape2007 : BaseShape
	{
		internal ShapeUTurnArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		/// <summary>
		/// All five adjustment values are scaled by the shorter side of the rectangle, except the
		/// tip height. When at least five adjustment values are present, indexes 0 to 4 are read;
		/// otherwise the defaults are used.
		/// </summary>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float x = rectangle.X;
			float y = rectangle.Y;
			float width = rectangle.Width;
			float height = rectangle.Height;
			// shaftWidth is the leg thickness, headWidth is half the arrowhead's span, headLength
			// is the head's height from base to tip, bendRadius is the outer bend radius, and tipY
			// is the tip's distance from the top edge.
			float shaftWidth = 0f;
			float headWidth = 0f;
			float headLength = 0f;
			float bendRadius = 0f;
			float tipY = 0f;
			float minSide = Math.Min(width, height);
			if (this._shape.Geometry != null)
			{
				if (this._shape.Geometry.AdjustValues.Count > 4)
				{
					shaftWidth = minSide * (Convert.ToSingle(this._shape.Geometry.AdjustValues[0]) / BaseShape.Proportion);
					headWidth = minSide * Convert.ToSingle(this._shape.Geometry.AdjustValues[1]) / BaseShape.Proportion;
					headLength = minSide * Convert.ToSingle(this._shape.Geometry.AdjustValues[2]) / BaseShape.Proportion;
					bendRadius = minSide * Convert.ToSingle(this._shape.Geometry.AdjustValues[3]) / BaseShape.Proportion;
					// When the shape is taller, dividing by width / height cancels the use of the
					// shorter side, so in both branches tipY works out to height times the raw
					// value over Proportion. Example: width 100, height 200, minSide 100: 100 * v
					// / (Proportion * 0.5) equals 200 * v / Proportion.
					if (height > width)
					{
						tipY = minSide * Convert.ToSingle(this._shape.Geometry.AdjustValues[4]) / (BaseShape.Proportion * width / height);
					}
					else
					{
						tipY = minSide * Convert.ToSingle(this._shape.Geometry.AdjustValues[4]) / BaseShape.Proportion;
					}
				}
				else
				{
					shaftWidth = minSide * (25000f / BaseShape.Proportion);
					headWidth = minSide * (25000f / BaseShape.Proportion);
					headLength = minSide * (25000f / BaseShape.Proportion);
					bendRadius = minSide * (42665f / BaseShape.Proportion);
					if (height > width)
					{
						tipY = minSide * (75000f / (BaseShape.Proportion * (width / height)));
					}
					else
					{
						tipY = minSide * (75000f / BaseShape.Proportion);
					}
				}
			}
			else
			{
				shaftWidth = minSide * (25000f / BaseShape.Proportion);
				headWidth = minSide * (25000f / BaseShape.Proportion);
				headLength = minSide * (25000f / BaseShape.Proportion);
				bendRadius = minSide * (42665f / BaseShape.Proportion);
				if (height > width)
				{
					tipY = minSide * (75000f / (BaseShape.Proportion * (width / height)));
				}
				else
				{
					tipY = minSide * (75000f / BaseShape.Proportion);
				}
			}
			// With zero head width the head has no span, so the shaft shrinks to a quarter of the
			// line weight and the head gets no length; a weight of 2 gives a shaft of 0.5.
			if (headWidth == 0f)
			{
				shaftWidth = this._shape.Line.Weight / 4f;
				headLength = 0f;
			}
			GraphicsPath graphicsPath = new GraphicsPath();
			// headOffset is how far the head-side leg's outer edge sits in from the right side,
			// which centres that leg under the arrowhead. Example: width 200, headWidth 30,
			// shaftWidth 20 give headOffset 20; the head spans 140 to 200 with its tip at 170, and
			// the leg spans 160 to 180.
			float headOffset = headWidth - shaftWidth / 2f;
			// arcRight is where the top run ends and the outer right bend begins; that bend's box
			// spans arcRight - bendRadius to arcRight + bendRadius, so the bend ends exactly on
			// the leg's outer edge at width - headOffset.
			float arcRight = x + (width - bendRadius - headOffset);
			// innerRadius rounds the inside of the bend; it is what remains of bendRadius after
			// the shaft thickness, and it is forced to zero when the tip sits on the top edge.
			float innerRadius = bendRadius - shaftWidth;
			if (tipY == 0f)
			{
				innerRadius = 0f;
			}
			// A negative bendRadius matches none of the three branches in any case, so the path
			// comes back with no figures.
			switch (this._shape.LineDrawType)
			{
			case ShapeDrawType2007.None:
				// The path walks from the left side over the outer left bend, along the top, round
				// the outer right bend and down the leg's outer edge to the head base. From there
				// it goes out to the right side, in to the tip, back to the head's left corner, in
				// to the leg's inner edge and up to the inner bend. It then takes both inner arcs
				// with negative sweeps back toward the left, runs down the left leg's inner edge,
				// across its foot and up its outer edge.
				if (bendRadius > 0f && innerRadius > 0f)
				{
					graphicsPath.AddArc(x, y, bendRadius * 2f, bendRadius * 2f, 180f, 90f);
					graphicsPath.AddLine(x + bendRadius, y, arcRight, y);
					graphicsPath.AddArc(arcRight - bendRadius, y, 2f * bendRadius, 2f * bendRadius, 270f, 90f);
					graphicsPath.AddLine(x + (width - headOffset), y + bendRadius, x + (width - headOffset), y + (tipY - headLength));
					graphicsPath.AddLine(x + (width - headOffset), y + (tipY - headLength), x + width, y + (tipY - headLength));
					graphicsPath.AddLine(x + width, y + (tipY - headLength), x + (width - headWidth), y + tipY);
					graphicsPath.AddLine(x + (width - headWidth), y + tipY, x + width - 2f * headWidth, y + (tipY - headLength));
					graphicsPath.AddLine(x + width - 2f * headWidth, y + (tipY - headLength), x + (width - 2f * headWidth) + headOffset, y + (tipY - headLength));
					graphicsPath.AddLine(x + (width - 2f * headWidth) + headOffset, y + (tipY - headLength), x + (width - 2f * headWidth) + headOffset, y + (shaftWidth + innerRadius));
					// The inner right arc's box ends at arcRight + innerRadius, which equals width
					// - headOffset - shaftWidth, the leg's inner edge, and its centre height is
					// the previous line's end, so the arc starts where that line stopped.
					graphicsPath.AddArc(arcRight - innerRadius, y + shaftWidth, 2f * innerRadius, 2f * innerRadius, 0f, -90f);
					graphicsPath.AddArc(x + shaftWidth, y + shaftWidth, 2f * innerRadius, 2f * innerRadius, 270f, -90f);
					graphicsPath.AddLine(x + shaftWidth, y + bendRadius, x + shaftWidth, y + height);
					graphicsPath.AddLine(x + shaftWidth, y + height, x, y + height);
					graphicsPath.AddLine(x, y + height, x, y + bendRadius);
				}
				else if (bendRadius == 0f)
				{
					// Square bends follow the same walk with straight corners at the outer top and
					// at the inner corner y + shaftWidth. The tip x, width - (shaftWidth / 2 +
					// headOffset), equals width - headWidth, because shaftWidth / 2 + headOffset
					// is headWidth.
					graphicsPath.AddLine(x, y, x + width - headOffset, y);
					graphicsPath.AddLine(x + width - headOffset, y, x + width - headOffset, y + tipY - headLength);
					graphicsPath.AddLine(x + width - headOffset, y + tipY - headLength, x + width, y + tipY - headLength);
					graphicsPath.AddLine(x + width, y + tipY - headLength, x + width - (shaftWidth / 2f + headOffset), y + tipY);
					graphicsPath.AddLine(x + width - (shaftWidth / 2f + headOffset), y + tipY, x + width - 2f * headWidth, y + tipY - headLength);
					graphicsPath.AddLine(x + width - 2f * headWidth, y + tipY - headLength, x + width - 2f * headWidth + headOffset, y + tipY - headLength);
					graphicsPath.AddLine(x + width - 2f * headWidth + headOffset, y + tipY - headLength, x + width - 2f * headWidth + headOffset, y + shaftWidth);
					graphicsPath.AddLine(x + width - 2f * headWidth + headOffset, y + shaftWidth, x + shaftWidth, y + shaftWidth);
					graphicsPath.AddLine(x + shaftWidth, y + shaftWidth, x + shaftWidth, y + height);
					graphicsPath.AddLine(x + shaftWidth, y + height, x, y + height);
					graphicsPath.AddLine(x, y + height, x, y);
				}
				else if (bendRadius > 0f && innerRadius <= 0f)
				{
					// Used when the shaft is at least as thick as the bend radius or the tip is on
					// the top edge. The outer arcs match the first branch, while the inner side
					// meets in a square corner at y + shaftWidth.
					graphicsPath.AddArc(x, y, bendRadius * 2f, bendRadius * 2f, 180f, 90f);
					graphicsPath.AddLine(x + bendRadius, y, arcRight, y);
					graphicsPath.AddArc(arcRight - bendRadius, y, 2f * bendRadius, 2f * bendRadius, 270f, 90f);
					graphicsPath.AddLine(x + (width - headOffset), y + bendRadius, x + (width - headOffset), y + (tipY - headLength));
					graphicsPath.AddLine(x + (width - headOffset), y + (tipY - headLength), x + width, y + (tipY - headLength));
					graphicsPath.AddLine(x + width, y + (tipY - headLength), x + (width - headWidth), y + tipY);
					graphicsPath.AddLine(x + (width - headWidth), y + tipY, x + width - 2f * headWidth, y + (tipY - headLength));
					graphicsPath.AddLine(x + width - 2f * headWidth, y + (tipY - headLength), x + (width - 2f * headWidth) + headOffset, y + (tipY - headLength));
					graphicsPath.AddLine(x + width - 2f * headWidth + headOffset, y + (tipY - headLength), x + width - 2f * headWidth + headOffset, y + shaftWidth);
					graphicsPath.AddLine(x + width - 2f * headWidth + headOffset, y + shaftWidth, x + shaftWidth, y + shaftWidth);
					graphicsPath.AddLine(x + shaftWidth, y + shaftWidth, x + shaftWidth, y + height);
					graphicsPath.AddLine(x + shaftWidth, y + height, x, y + height);
					graphicsPath.AddLine(x, y + height, x, y + bendRadius);
				}
				break;
			case ShapeDrawType2007.IsFlipV:
				// IsFlipV mirrors every y of the unflipped case about the height, as y + height -
				// offset. The bend lies on the bottom edge, the legs rise toward the top and the
				// tip points up, and each arc's start angle and sweep are mirrored to match.
				if (bendRadius > 0f && innerRadius > 0f)
				{
					graphicsPath.AddArc(x, y + height - 2f * bendRadius, bendRadius * 2f, bendRadius * 2f, 180f, -90f);
					graphicsPath.AddLine(x + bendRadius, y + height, arcRight, y + height);
					graphicsPath.AddArc(arcRight - bendRadius, y + height - 2f * bendRadius, 2f * bendRadius, 2f * bendRadius, 90f, -90f);
					graphicsPath.AddLine(x + (width - headOffset), y + height - bendRadius, x + (width - headOffset), y + height - (tipY - headLength));
					graphicsPath.AddLine(x + (width - headOffset), y + height - (tipY - headLength), x + width, y + height - (tipY - headLength));
					graphicsPath.AddLine(x + width, y + height - (tipY - headLength), x + (width - headWidth), y + height - tipY);
					graphicsPath.AddLine(x + (width - headWidth), y + height - tipY, x + width - 2f * headWidth, y + height - (tipY - headLength));
					graphicsPath.AddLine(x + width - 2f * headWidth, y + height - (tipY - headLength), x + (width - 2f * headWidth) + headOffset, y + height - (tipY - headLength));
					graphicsPath.AddLine(x + (width - 2f * headWidth) + headOffset, y + height - (tipY - headLength), x + (width - 2f * headWidth) + headOffset, y + height - (shaftWidth + innerRadius));
					graphicsPath.AddArc(arcRight - innerRadius, y + height - shaftWidth - 2f * innerRadius, 2f * innerRadius, 2f * innerRadius, 0f, 90f);
					graphicsPath.AddArc(x + shaftWidth, y + height - shaftWidth - 2f * innerRadius, 2f * innerRadius, 2f * innerRadius, 90f, 90f);
					graphicsPath.AddLine(x + shaftWidth, y + height - bendRadius, x + shaftWidth, y);
					graphicsPath.AddLine(x + shaftWidth, y, x, y);
					graphicsPath.AddLine(x, y, x, y + height - bendRadius);
				}
				else if (bendRadius == 0f)
				{
					graphicsPath.AddLine(x, y + height, x + width - headOffset, y + height);
					graphicsPath.AddLine(x + width - headOffset, y + height, x + width - headOffset, y + height - tipY + headLength);
					graphicsPath.AddLine(x + width - headOffset, y + height - tipY + headLength, x + width, y + height - tipY + headLength);
					graphicsPath.AddLine(x + width, y + height - tipY + headLength, x + width - (shaftWidth / 2f + headOffset), y + height - tipY);
					graphicsPath.AddLine(x + width - (shaftWidth / 2f + headOffset), y + height - tipY, x + width - 2f * headWidth, y + height - tipY + headLength);
					graphicsPath.AddLine(x + width - 2f * headWidth, y + height - tipY + headLength, x + width - 2f * headWidth + headOffset, y + height - tipY + headLength);
					graphicsPath.AddLine(x + width - 2f * headWidth + headOffset, y + height - tipY + headLength, x + width - 2f * headWidth + headOffset, y + height - shaftWidth);
					graphicsPath.AddLine(x + width - 2f * headWidth + headOffset, y + height - shaftWidth, x + shaftWidth, y + height - shaftWidth);
					graphicsPath.AddLine(x + shaftWidth, y + height - shaftWidth, x + shaftWidth, y);
					graphicsPath.AddLine(x + shaftWidth, y, x, y);
					graphicsPath.AddLine(x, y, x, y + height);
				}
				else if (bendRadius > 0f && innerRadius <= 0f)
				{
					graphicsPath.AddArc(x, y + height - 2f * bendRadius, bendRadius * 2f, bendRadius * 2f, 180f, -90f);
					graphicsPath.AddLine(x + bendRadius, y + height, arcRight, y + height);
					graphicsPath.AddArc(arcRight - bendRadius, y + height - 2f * bendRadius, 2f * bendRadius, 2f * bendRadius, 90f, -90f);
					graphicsPath.AddLine(x + (width - headOffset), y + height - bendRadius, x + (width - headOffset), y + height - (tipY - headLength));
					graphicsPath.AddLine(x + (width - headOffset), y + height - (tipY - headLength), x + width, y + height - (tipY - headLength));
					graphicsPath.AddLine(x + width, y + height - (tipY - headLength), x + (width - headWidth), y + height - tipY);
					graphicsPath.AddLine(x + (width - headWidth), y + height - tipY, x + width - 2f * headWidth, y + height - (tipY - headLength));
					graphicsPath.AddLine(x + width - 2f * headWidth, y + height - (tipY - headLength), x + (width - 2f * headWidth) + headOffset, y + height - (tipY - headLength));
					graphicsPath.AddLine(x + width - 2f * headWidth + headOffset, y + height - (tipY - headLength), x + width - 2f * headWidth + headOffset, y + height - shaftWidth);
					graphicsPath.AddLine(x + width - 2f * headWidth + headOffset, y + height - shaftWidth, x + shaftWidth, y + height - shaftWidth);
					graphicsPath.AddLine(x + shaftWidth, y + height - shaftWidth, x + shaftWidth, y);
					graphicsPath.AddLine(x + shaftWidth, y, x, y);
					graphicsPath.AddLine(x, y, x, y + height - bendRadius);
				}
				break;
			case ShapeDrawType2007.IsFlipH:
				// IsFlipH mirrors both axes: the bend lies on the bottom edge, and the arrowhead
				// sits at the left with its tip pointing up. Each x is measured from the left, so
				// x + width - (width - headOffset) is simply x + headOffset.
				if (bendRadius > 0f && innerRadius > 0f)
				{
					graphicsPath.AddArc(x + width - 2f * bendRadius, y + height - 2f * bendRadius, bendRadius * 2f, bendRadius * 2f, 0f, 90f);
					graphicsPath.AddLine(x + width - bendRadius, y + height, x + headOffset + bendRadius, y + height);
					graphicsPath.AddArc(x + headOffset, y + height - 2f * bendRadius, 2f * bendRadius, 2f * bendRadius, 90f, 90f);
					graphicsPath.AddLine(x + width - (width - headOffset), y + height - bendRadius, x + width - (width - headOffset), y + height - (tipY - headLength));
					graphicsPath.AddLine(x + width - (width - headOffset), y + height - (tipY - headLength), x, y + height - (tipY - headLength));
					graphicsPath.AddLine(x, y + height - (tipY - headLength), x + width - (width - headWidth), y + height - tipY);
					graphicsPath.AddLine(x + width - (width - headWidth), y + height - tipY, x + width - (width - 2f * headWidth), y + height - (tipY - headLength));
					graphicsPath.AddLine(x + width - (width - 2f * headWidth), y + height - (tipY - headLength), x + width - (width - 2f * headWidth + headOffset), y + height - (tipY - headLength));
					graphicsPath.AddLine(x + width - (width - 2f * headWidth + headOffset), y + height - (tipY - headLength), x + width - (width - 2f * headWidth + headOffset), y + height - (shaftWidth + innerRadius));
					graphicsPath.AddArc(x + shaftWidth + headOffset, y + height - shaftWidth - 2f * innerRadius, 2f * innerRadius, 2f * innerRadius, 180f, -90f);
					// The box's left edge, x + width - shaftWidth - 2 * (bendRadius - shaftWidth),
					// is x + width - shaftWidth - 2 * innerRadius, so the arc's right end touches
					// the inner edge of the leg along the right side.
					graphicsPath.AddArc(x + width - shaftWidth - 2f * (bendRadius - shaftWidth), y + height - shaftWidth - 2f * innerRadius, 2f * innerRadius, 2f * innerRadius, 90f, -90f);
					graphicsPath.AddLine(x + width - shaftWidth, y + height - bendRadius, x + width - shaftWidth, y);
					graphicsPath.AddLine(x + width - shaftWidth, y, x + width, y);
					graphicsPath.AddLine(x + width, y, x + width, y + height - bendRadius);
				}
				else if (bendRadius == 0f)
				{
					// The tip x, x + shaftWidth / 2 + headOffset, equals x + headWidth, mirroring
					// the unflipped square case.
					graphicsPath.AddLine(x + width, y + height, x + headOffset, y + height);
					graphicsPath.AddLine(x + headOffset, y + height, x + headOffset, y + height - tipY + headLength);
					graphicsPath.AddLine(x + headOffset, y + height - tipY + headLength, x, y + height - tipY + headLength);
					graphicsPath.AddLine(x, y + height - tipY + headLength, x + (shaftWidth / 2f + headOffset), y + height - tipY);
					graphicsPath.AddLine(x + (shaftWidth / 2f + headOffset), y + height - tipY, x + 2f * headWidth, y + height - tipY + headLength);
					graphicsPath.AddLine(x + 2f * headWidth, y + height - tipY + headLength, x + 2f * headWidth - headOffset, y + height - tipY + headLength);
					graphicsPath.AddLine(x + 2f * headWidth - headOffset, y + height - tipY + headLength, x + 2f * headWidth - headOffset, y + height - shaftWidth);
					graphicsPath.AddLine(x + 2f * headWidth - headOffset, y + height - shaftWidth, x + width - shaftWidth, y + height - shaftWidth);
					graphicsPath.AddLine(x + width - shaftWidth, y + height - shaftWidth, x + width - shaftWidth, y);
					graphicsPath.AddLine(x + width - shaftWidth, y, x + width, y);
					graphicsPath.AddLine(x + width, y, x + width, y + height);
				}
				else if (bendRadius > 0f && innerRadius <= 0f)
				{
					graphicsPath.AddArc(x + width - 2f * bendRadius, y + height - 2f * bendRadius, bendRadius * 2f, bendRadius * 2f, 0f, 90f);
					graphicsPath.AddLine(x + width - bendRadius, y + height, x + headOffset + bendRadius, y + height);
					graphicsPath.AddArc(x + headOffset, y + height - 2f * bendRadius, 2f * bendRadius, 2f * bendRadius, 90f, 90f);
					graphicsPath.AddLine(x + headOffset, y + height - bendRadius, x + headOffset, y + height - (tipY - headLength));
					graphicsPath.AddLine(x + headOffset, y + height - (tipY - headLength), x, y + height - (tipY - headLength));
					graphicsPath.AddLine(x, y + height - (tipY - headLength), x + headWidth, y + height - tipY);
					graphicsPath.AddLine(x + headWidth, y + height - tipY, x + 2f * headWidth, y + height - (tipY - headLength));
					graphicsPath.AddLine(x + 2f * headWidth, y + height - (tipY - headLength), x + 2f * headWidth - headOffset, y + height - (tipY - headLength));
					graphicsPath.AddLine(x + 2f * headWidth - headOffset, y + height - (tipY - headLength), x + 2f * headWidth - headOffset, y + height - shaftWidth);
					graphicsPath.AddLine(x + 2f * headWidth - headOffset, y + height - shaftWidth, x + width - shaftWidth, y + height - shaftWidth);
					graphicsPath.AddLine(x + width - shaftWidth, y + height - shaftWidth, x + width - shaftWidth, y);
					graphicsPath.AddLine(x + width - shaftWidth, y, x + width, y);
					graphicsPath.AddLine(x + width, y, x + width, y + height - bendRadius);
				}
				break;
			case ShapeDrawType2007.IsFlipHV:
				// IsFlipHV mirrors only the x values: the bend stays on the top edge, and the
				// arrowhead moves to the left and points down, with its tip at x + headWidth, y +
				// tipY.
				if (bendRadius > 0f && innerRadius > 0f)
				{
					graphicsPath.AddArc(x + width - 2f * bendRadius, y, bendRadius * 2f, bendRadius * 2f, 0f, -90f);
					graphicsPath.AddLine(x + width - bendRadius, y, x + headOffset + bendRadius, y);
					graphicsPath.AddArc(x + headOffset, y, 2f * bendRadius, 2f * bendRadius, 270f, -90f);
					graphicsPath.AddLine(x + width - (width - headOffset), y + bendRadius, x + width - (width - headOffset), y + (tipY - headLength));
					graphicsPath.AddLine(x + width - (width - headOffset), y + (tipY - headLength), x, y + (tipY - headLength));
					graphicsPath.AddLine(x, y + (tipY - headLength), x + width - (width - headWidth), y + tipY);
					graphicsPath.AddLine(x + width - (width - headWidth), y + tipY, x + width - (width - 2f * headWidth), y + (tipY - headLength));
					graphicsPath.AddLine(x + width - (width - 2f * headWidth), y + (tipY - headLength), x + width - (width - 2f * headWidth + headOffset), y + (tipY - headLength));
					graphicsPath.AddLine(x + width - (width - 2f * headWidth + headOffset), y + (tipY - headLength), x + width - (width - 2f * headWidth + headOffset), y + (shaftWidth + innerRadius));
					// The two inner boxes run from x + shaftWidth + headOffset, the inner edge of
					// the leg under the head, to x + width - shaftWidth, the inner edge of the
					// other leg.
					graphicsPath.AddArc(x + shaftWidth + headOffset, y + shaftWidth, 2f * innerRadius, 2f * innerRadius, 180f, 90f);
					graphicsPath.AddArc(x + width - shaftWidth - 2f * innerRadius, y + shaftWidth, 2f * innerRadius, 2f * innerRadius, 270f, 90f);
					graphicsPath.AddLine(x + width - shaftWidth, y + bendRadius, x + width - shaftWidth, y + height);
					graphicsPath.AddLine(x + width - shaftWidth, y + height, x + width, y + height);
					graphicsPath.AddLine(x + width, y + height, x + width, y + bendRadius);
				}
				else if (bendRadius == 0f)
				{
					graphicsPath.AddLine(x + width, y, x + headOffset, y);
					graphicsPath.AddLine(x + headOffset, y, x + headOffset, y + tipY - headLength);
					graphicsPath.AddLine(x + headOffset, y + tipY - headLength, x, y + tipY - headLength);
					graphicsPath.AddLine(x, y + tipY - headLength, x + (shaftWidth / 2f + headOffset), y + tipY);
					graphicsPath.AddLine(x + (shaftWidth / 2f + headOffset), y + tipY, x + 2f * headWidth, y + tipY - headLength);
					graphicsPath.AddLine(x + 2f * headWidth, y + tipY - headLength, x + 2f * headWidth - headOffset, y + tipY - headLength);
					graphicsPath.AddLine(x + 2f * headWidth - headOffset, y + tipY - headLength, x + 2f * headWidth - headOffset, y + shaftWidth);
					graphicsPath.AddLine(x + 2f * headWidth - headOffset, y + shaftWidth, x + width - shaftWidth, y + shaftWidth);
					graphicsPath.AddLine(x + width - shaftWidth, y + shaftWidth, x + width - shaftWidth, y + height);
					graphicsPath.AddLine(x + width - shaftWidth, y + height, x + width, y + height);
					graphicsPath.AddLine(x + width, y + height, x + width, y);
				}
				else if (bendRadius > 0f && innerRadius <= 0f)
				{
					graphicsPath.AddArc(x + width - 2f * bendRadius, y, bendRadius * 2f, bendRadius * 2f, 0f, -90f);
					graphicsPath.AddLine(x + width - bendRadius, y, x + headOffset + bendRadius, y);
					graphicsPath.AddArc(x + headOffset, y, 2f * bendRadius, 2f * bendRadius, 270f, -90f);
					graphicsPath.AddLine(x + headOffset, y + bendRadius, x + headOffset, y + (tipY - headLength));
					graphicsPath.AddLine(x + headOffset, y + (tipY - headLength), x, y + (tipY - headLength));
					graphicsPath.AddLine(x, y + (tipY - headLength), x + headWidth, y + tipY);
					graphicsPath.AddLine(x + headWidth, y + tipY, x + 2f * headWidth, y + (tipY - headLength));
					graphicsPath.AddLine(x + 2f * headWidth, y + (tipY - headLength), x + 2f * headWidth - headOffset, y + (tipY - headLength));
					graphicsPath.AddLine(x + 2f * headWidth - headOffset, y + (tipY - headLength), x + 2f * headWidth - headOffset, y + shaftWidth);
					graphicsPath.AddLine(x + 2f * headWidth - headOffset, y + shaftWidth, x + width - shaftWidth, y + shaftWidth);
					graphicsPath.AddLine(x + width - shaftWidth, y + shaftWidth, x + width - shaftWidth, y + height);
					graphicsPath.AddLine(x + width - shaftWidth, y + height, x + width, y + height);
					graphicsPath.AddLine(x + width, y + height, x + width, y + bendRadius);
				}
				break;
			}
			// Closes the walk from the plain leg's outer edge back to where the first arc or line
			// began, so the outline forms one closed figure.
			graphicsPath.CloseFigure();
			return graphicsPath;
		}

    /// <summary>
    /// Recomputes the arrow's measurements from ShapeAdjustValues, whose values are used directly
    /// as fractions of the shorter side with no Proportion divisor; with fewer than five values or
    /// no geometry, the fixed fractions apply. No flip type is read, so the points follow the
    /// unflipped layout.
    /// </summary>
    internal static PointF[] GetConnectionPoints(RectangleF r, 
                      Aspose.Cells.Drawing.Geometry geometry)
    {
      float x = r.X;
      float y = r.Y;
      float right = r.X + r.Width;
      float bottom = r.Y + r.Height;
      float centerX = x + r.Width / 2;
      float centerY = y + r.Height / 2;
      float shapeWidth = r.Width;
      float shapeHeight = r.Height;
      float shapeMinVar = System.Math.Min(shapeWidth, shapeHeight);

      float m_lineStartYValue = shapeMinVar * 0.25f;
      float m_arrowHeadWidthValue = shapeMinVar * 0.25f;
      float m_arrowHeadLengthValue = shapeMinVar * 0.25f;
      float x3Value = shapeMinVar * 0.42665f;
      // When the shape is taller, dividing by width / height makes x4Value a fraction of the
      // height, as tipY is in GenerateRoundedGraph. A 100 by 200 rectangle gives 100 * 0.75 / 0.5
      // = 150, three quarters of 200.
      float x4Value = shapeMinVar * 0.75f / (shapeHeight > shapeWidth
                       ? shapeWidth / shapeHeight : 1);

      if (geometry != null && geometry.ShapeAdjustValues.Count > 4)
      {
        m_lineStartYValue = shapeMinVar * (float)geometry.ShapeAdjustValues[0].Value;
        m_arrowHeadWidthValue = shapeMinVar * (float)geometry.ShapeAdjustValues[1].Value;
        m_arrowHeadLengthValue = shapeMinVar * (float)geometry.ShapeAdjustValues[2].Value;
        x3Value = shapeMinVar * (float)geometry.ShapeAdjustValues[3].Value;
        x4Value = shapeMinVar * (float)geometry.ShapeAdjustValues[4].Value / (shapeHeight >
                  shapeWidth ? shapeWidth / shapeHeight : 1);
      }

      // middleY matches headOffset in GenerateRoundedGraph: the inset of the head-side leg's outer
      // edge from the right side.
      float middleY = m_arrowHeadWidthValue - m_lineStartYValue / 2;

      // Points 0 to 2 are the head's left base corner, its tip and its right base corner. Point 3
      // lies on the top edge, halfway between the left side and the head-side leg's outer edge,
      // and point 4 is the centre of the left leg's foot. Example, 200 by 100 with the default
      // fractions: minSide 100 puts the head base at y + 50 and the tip at (right - 25, y + 75);
      // middleY 12.5 puts point 3 at x + 93.75 and point 4 at (x + 12.5, bottom).
      PointF[] connectionPoints = new PointF[5];
      connectionPoints[0] = new PointF(right - 2 * m_arrowHeadWidthValue,
              y + x4Value - m_arrowHeadLengthValue);
      connectionPoints[1] = new PointF(right - m_arrowHeadWidthValue,
                 y + x4Value);
      connectionPoints[2] = new PointF(right, connectionPoints[0].Y);
      connectionPoints[3] = new PointF(x + (shapeWidth - middleY) / 2, y);
      connectionPoints[4] = new PointF(x + m_lineStartYValue / 2, bottom);

      return connectionPoints;
    }
	}
}
