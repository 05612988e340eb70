/*
 * Draws a rectangular label with a callout line whose two ends come from four adjustment values,
 * mirrored according to the flip, print and lock states of the context. The constructor applies a
 * mirror transform for FlipType 2, 3 or 4. BuildAxisPath and DrawLabel repeat the same offset
 * calculation, so the outline and the text box stay aligned when the callout reaches outside the
 * shape.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;

internal sealed class RotatedLabelShape : ShapeBase
{
	internal RotatedLabelShape(RenderContext A_0, float A_1, float A_2, ShapeOptions2 A_3)
		: base(A_0, A_1, A_2, A_3)
	{
		switch (RenderContext2.FlipType)
		{
		case 2:
			base.GraphicsCanvas.Restore();
			// After Restore, type 2 flips vertically about the bounds height, type 3 flips both
			// axes, and type 4 flips horizontally about the width.
			base.GraphicsCanvas.MultiplyTransform(new Matrix(1f, 0f, 0f, -1f, 0f, RenderContext2.GetBounds().Height));
			break;
		case 3:
			base.GraphicsCanvas.Restore();
			base.GraphicsCanvas.MultiplyTransform(new Matrix(-1f, 0f, 0f, -1f, RenderContext2.GetBounds().Width, RenderContext2.GetBounds().Height));
			break;
		case 4:
			base.GraphicsCanvas.Restore();
			base.GraphicsCanvas.MultiplyTransform(new Matrix(-1f, 0f, 0f, 1f, RenderContext2.GetBounds().Width, 0f));
			break;
		}
	}

	internal override System.Drawing.Drawing2D.GraphicsPath BuildAxisPath(RectangleF A_0)
	{
		GraphicsPath graphicsPath = new GraphicsPath();
		float x = A_0.X;
		float num = A_0.Y;
		float width = A_0.Width;
		float height = A_0.Height;
		float num2 = 0f;
		float num3 = 0f;
		float num4 = 0f;
		float num5 = 0f;
		// Adjust values 1 and 3 become x offsets scaled by width, and values 0 and 2 become y
		// offsets scaled by height. The fixed defaults apply when there is no frame or fewer than
		// four values.
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().AdjustValues.Count > 3)
			{
				num2 = Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / ShapeScale * RenderContext2.GetWidth();
				num3 = Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[3]) / ShapeScale * RenderContext2.GetWidth();
				num4 = Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale * RenderContext2.GetHeight();
				num5 = Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[2]) / ShapeScale * RenderContext2.GetHeight();
			}
			else
			{
				num2 = -8333f / ShapeScale * RenderContext2.GetWidth();
				num3 = -38333f / ShapeScale * RenderContext2.GetWidth();
				num4 = 18750f / ShapeScale * RenderContext2.GetHeight();
				num5 = 112500f / ShapeScale * RenderContext2.GetHeight();
			}
		}
		else
		{
			num2 = -8333f / ShapeScale * RenderContext2.GetWidth();
			num3 = -38333f / ShapeScale * RenderContext2.GetWidth();
			num4 = 18750f / ShapeScale * RenderContext2.GetHeight();
			num5 = 112500f / ShapeScale * RenderContext2.GetHeight();
		}
		// The minimum and maximum on each axis give how far the callout reaches past the left or
		// top (num8, num11) and past the right or bottom (num9, num10). The rectangle shifts by
		// the left and top amounts so no point falls before x or y. For x values -10 and -40, num8
		// is 40 and the line runs from x+30 to x+0.
		float val = ((!(num2 > num3)) ? num2 : num3);
		float num6 = ((!(num2 < num3)) ? num2 : num3);
		float val2 = ((!(num4 > num5)) ? num4 : num5);
		float num7 = ((!(num4 < num5)) ? num4 : num5);
		float num8 = 0f;
		float num9 = 0f;
		float num10 = 0f;
		float num11 = 0f;
		if (val < 0f)
		{
			num8 = 0f - val;
		}
		if (num6 > width)
		{
			num9 = num6 - width;
		}
		if (num7 > height)
		{
			num10 = num7 - height;
		}
		if (val2 < 0f)
		{
			num11 = 0f - val2;
		}
		// Mirroring maps each x to width minus x, and the old right overflow becomes the new left
		// shift. With width 100, -10 and -40 become 110 and 140, nothing is shifted, and the line
		// lies to the right of the box.
		if (RenderContext2.IsPrinted())
		{
			num2 = 0f - num2 + width;
			num3 = 0f - num3 + width;
			num8 = num9;
		}
		// The same mirroring is applied to y, using the height.
		if (RenderContext2.IsLocked2())
		{
			num4 = 0f - num4 + height;
			num5 = 0f - num5 + height;
			num11 = num10;
		}
		RectangleF rectangle = new RectangleF(x + num8, num + num11, width, height);
		graphicsPath.AddRectangle(rectangle);
		graphicsPath.AddLine(x + num2 + num8, num + num4 + num11, x + num3 + num8, num + num5 + num11);
		// StartFigure keeps the vertical line through the first callout point from joining the
		// diagonal line.
		graphicsPath.StartFigure();
		graphicsPath.AddLine(x + num2 + num8, num + num11, x + num2 + num8, num + height + num11);
		return graphicsPath;
	}

	internal override void DrawLabel()
	{
		float num = RenderContext2.GetLeft();
		float num2 = RenderContext2.GetTop();
		float num3 = RenderContext2.GetWidth();
		float num4 = RenderContext2.GetHeight();
		float val = 0f;
		float num5 = 0f;
		float num6 = 0f;
		float num7 = 0f;
		if (RenderContext2.GetFrame() != null && RenderContext2.GetFrame().AdjustValues.Count > 3)
		{
			val = Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / ShapeScale * RenderContext2.GetWidth();
			num5 = Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[3]) / ShapeScale * RenderContext2.GetWidth();
			num6 = Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale * RenderContext2.GetHeight();
			num7 = Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[2]) / ShapeScale * RenderContext2.GetHeight();
		}
		else
		{
			val = -8333f / ShapeScale * RenderContext2.GetWidth();
			num5 = -38333f / ShapeScale * RenderContext2.GetWidth();
			num6 = 18750f / ShapeScale * RenderContext2.GetHeight();
			num7 = 112500f / ShapeScale * RenderContext2.GetHeight();
		}
		float val2 = ((!(val > num5)) ? val : num5);
		float num8 = ((!(val < num5)) ? val : num5);
		float val3 = ((!(num6 > num7)) ? num6 : num7);
		float num9 = ((!(num6 < num7)) ? num6 : num7);
		float num10 = 0f;
		float num11 = 0f;
		float num12 = 0f;
		float num13 = 0f;
		if (val2 < 0f)
		{
			num10 = 0f - val2;
		}
		if (num8 > num3)
		{
			num11 = num8 - num3;
		}
		if (num9 > num4)
		{
			num13 = num9 - num4;
		}
		if (val3 < 0f)
		{
			num12 = 0f - val3;
		}
		if (RenderContext2.IsPrinted())
		{
			val = 0f - val + num3;
			num5 = 0f - num5 + num3;
			num10 = num11;
		}
		if (RenderContext2.IsLocked2())
		{
			num6 = 0f - num6 + num4;
			num7 = 0f - num7 + num4;
			num12 = num13;
		}
		// The text box uses the same shift as the outline. When the right handle is not hidden,
		// the box then shrinks by half that handle's weight on each side.
		RectangleF rectangleF = new RectangleF(num + num10, num2 + num12, num3, num4);
		if (!RenderContext2.GetRightHandle().IsHidden())
		{
			rectangleF.Inflate(0f - RenderContext2.GetRightHandle().GetWeight() / 2f, 0f - RenderContext2.GetRightHandle().GetWeight() / 2f);
		}
		float num14 = ShapeGeometry.GetFontMarginUnit(RenderContext2.GetFont());
		// Left or Top alignment moves the box right by the font margin, while Bottom or Right
		// narrows it by the same amount.
		if (RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Left || RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Top)
		{
			rectangleF.X += num14;
		}
		else if (RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Bottom || RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Right)
		{
			rectangleF.Width -= num14;
		}
		// Text is drawn only when it differs from the string-table value.
		if (!RenderContext2.GetText().Equals(StringTable.GetString(-301373166)))
		{
			ShapeGeometry.DrawTextBox(base.GraphicsCanvas, RenderContext2, rectangleF, RenderContext2.GetText(), RenderContext2.GetOrientation(), RenderContext2.GetFont(), RenderContext2.GetFontColor(), RenderContext2.GetHorizontalAlignment(), RenderContext2.GetVerticalAlignment(), RenderContext2.GetTextDirection());
		}
	}
}
