/*
 * Static helpers that turn border settings and rectangles into text commands through
 * ContentWriter8.WriteRaw, with operands formatted by FormatNumber or FormatColor.
 * TryGetBorderColor and TryGetBorderWidth report one color or width only for a bold border whose
 * sides agree, as checked by HasUniformColor and HasUniformWidth. WriteRoundedRectangle clamps the
 * radii, then writes either a single rectangle command or an edge-by-edge outline whose rounded
 * corners come from WriteCorner and WriteCurve.
 */
using System;
using System.Drawing;
using System.Linq;

internal static class DrawingHelpers
{
	// Static Methods
	public static System.Drawing.PointF[] ToPointArray(IGraphicsContext context, IGraphicsState3 state)
	{
		return context.GetPoints(state);
	}

	internal static bool TryGetBorderColor(IColorScheme border, out System.Drawing.Color color)
	{
		// The out value is set before any check, so every false return still leaves a defined
		// color.
		color = System.Drawing.Color.Empty;
		if (border == null || !border.IsBold())
		{
			return false;
		}

		if (HasUniformColor(border))
		{
			color = border.GetShadowColor();
			// A fully transparent shared color counts as no border: for ARGB 0x00FF0000 the method
			// returns false, even though color still holds that value.
			return color.A > 0;
		}

		return false;
	}

	internal static bool TryGetBorderWidth(IColorScheme border, out float width)
	{
		width = 0f;
		if (border == null || !border.IsBold())
		{
			return false;
		}

		if (HasUniformWidth(border))
		{
			width = border.GetMiterLimit();
			return width > 0f;
		}

		return false;
	}

	/// <summary>
	/// Compares the shadow color with the highlight, text and background colors by ToArgb, so
	/// differently built Color values with equal ARGB match; it stops at the first mismatch.
	/// </summary>
	internal static bool HasUniformColor(IColorScheme border)
	{
		System.Drawing.Color color = border.GetShadowColor();
		var color2 = border.GetHighlightColor();
		if (color.ToArgb() == color2.ToArgb())
		{
			color = border.GetShadowColor();
			int argb = color.ToArgb();
			color = border.GetTextColor();
			if (argb == color.ToArgb())
			{
				color = border.GetShadowColor();
				int argb2 = color.ToArgb();
				color = border.GetBackgroundColor();
				return argb2 == color.ToArgb();
			}
		}

		return false;
	}

	/// <summary>
	/// The miter limit is the reference, and the bottom, right and top margins must each lie within
	/// 0.01 of it, so two margins may differ from each other by almost 0.02.
	/// </summary>
	internal static bool HasUniformWidth(IColorScheme border)
	{
		IColorScheme scheme = border;
		float num = scheme.GetMiterLimit();
		IColorScheme other = border;
		if (!NearlyEqual(num, other.GetBottomMargin()) || !NearlyEqual(border.GetMiterLimit(), border.GetRightMargin()))
		{
			return false;
		}

		return NearlyEqual(border.GetMiterLimit(), border.GetTopMargin());
	}

	internal static System.Drawing.RectangleF InsetRectangle(System.Drawing.RectangleF r, float size)
	{
		// A 10 by 4 rectangle inset by 3 becomes 4 by 0 at (X+3, Y+3), because each dimension is
		// floored at zero. A negative size grows the rectangle.
		return new System.Drawing.RectangleF(r.X + size, r.Y + size, System.Math.Max(0f, r.Width - size * 2f), System.Math.Max(0f, r.Height - size * 2f));
	}

	internal static void WriteFillColor(ContentWriter8 writer, System.Drawing.Color color)
	{
		writer.WriteRaw(StringDecoder2.GetString(1580250346), ContentWriter8.FormatColor(color));
	}

	internal static void WriteLineWidth(ContentWriter8 writer, float width)
	{
		writer.WriteRaw(StringDecoder2.GetString(1580250360), ContentWriter8.FormatNumber(width));
	}

	internal static void WriteBorderStyle(ContentWriter8 writer, Border2 style, float size)
	{
		if (style == Border2.Dashed)
		{
			// The two operands are three and two times size, each at least 1: size 0.25 gives 1
			// and 1, and size 2 gives 6 and 4.
			float a = System.Math.Max(1f, size * 3f);
			float a2 = System.Math.Max(1f, size * 2f);
			writer.WriteRaw(StringDecoder2.GetString(1580250255), ContentWriter8.FormatNumber(a), ContentWriter8.FormatNumber(a2));
		}
		else
		{
			writer.WriteRaw(StringDecoder2.GetString(1580250266));
		}
	}

	internal static void WriteRoundedRectangle(ContentWriter8 writer, System.Drawing.RectangleF rect, float topLeftX, float topLeftY, float topRightX, float topRightY, float bottomRightX, float bottomRightY, float bottomLeftX, float bottomLeftY)
	{
		// Horizontal radii are capped at half the width and vertical radii at half the height, so
		// a radius of 8 on a 10-wide box becomes 5 and opposite corners cannot cross.
		topLeftX = ClampRadius(topLeftX, rect.Width);
		topLeftY = ClampRadius(topLeftY, rect.Height);
		topRightX = ClampRadius(topRightX, rect.Width);
		topRightY = ClampRadius(topRightY, rect.Height);
		bottomRightX = ClampRadius(bottomRightX, rect.Width);
		bottomRightY = ClampRadius(bottomRightY, rect.Height);
		bottomLeftX = ClampRadius(bottomLeftX, rect.Width);
		bottomLeftY = ClampRadius(bottomLeftY, rect.Height);
		// After clamping, all-zero radii take the shortcut of one rectangle command with X, Y,
		// width and height.
		if (topLeftX == 0f && topLeftY == 0f && topRightX == 0f && topRightY == 0f && bottomRightX == 0f && bottomRightY == 0f && bottomLeftX == 0f && bottomLeftY == 0f)
		{
			writer.WriteRaw(StringDecoder2.GetString(1580250280), ContentWriter8.FormatNumber(rect.X), ContentWriter8.FormatNumber(rect.Y), ContentWriter8.FormatNumber(rect.Width), ContentWriter8.FormatNumber(rect.Height));
			return;
		}

		float num = rect.X;
		float num2 = rect.Y;
		float num3 = rect.Width;
		float num4 = rect.Height;
		// Y + height is treated as the top. The outline starts on the bottom edge at (X +
		// bottomLeftX, Y), then runs right, up, left and down, and each edge ends where the next
		// corner begins.
		writer.WriteRaw(StringDecoder2.GetString(1580250290), ContentWriter8.FormatNumber(num + bottomLeftX), ContentWriter8.FormatNumber(num2));
		writer.WriteRaw(StringDecoder2.GetString(1580250973), ContentWriter8.FormatNumber(num + num3 - bottomRightX), ContentWriter8.FormatNumber(num2));
		// 0.5522848 is the fraction of each radius at which the Bezier control points sit, the
		// usual value for a quarter ellipse.
		WriteCorner(writer, num + num3 - bottomRightX, num2, bottomRightX, bottomRightY, 0, 0.5522848f);
		writer.WriteRaw(StringDecoder2.GetString(1580250973), ContentWriter8.FormatNumber(num + num3), ContentWriter8.FormatNumber(num2 + num4 - topRightY));
		WriteCorner(writer, num + num3, num2 + num4 - topRightY, topRightX, topRightY, 1, 0.5522848f);
		writer.WriteRaw(StringDecoder2.GetString(1580250973), ContentWriter8.FormatNumber(num + topLeftX), ContentWriter8.FormatNumber(num2 + num4));
		WriteCorner(writer, num + topLeftX, num2 + num4, topLeftX, topLeftY, 2, 0.5522848f);
		writer.WriteRaw(StringDecoder2.GetString(1580250973), ContentWriter8.FormatNumber(num), ContentWriter8.FormatNumber(num2 + bottomLeftY));
		WriteCorner(writer, num, num2 + bottomLeftY, bottomLeftX, bottomLeftY, 3, 0.5522848f);
		writer.WriteRaw(StringDecoder2.GetString(1580250988));
	}

	/// <summary>
	/// quarter selects which corner arc to draw: 0 for bottom-right, 1 for top-right, 2 for
	/// top-left, 3 for bottom-left. If either radius is zero or negative, no arc is drawn; when the
	/// other radius is positive, a straight line to the corner point forms a square corner.
	/// </summary>
	private static void WriteCorner(ContentWriter8 writer, float startX, float startY, float horizontalRadius, float verticalRadius, int quarter, float kappa)
	{
		if (horizontalRadius <= 0f || verticalRadius <= 0f)
		{
			if (horizontalRadius > 0f || verticalRadius > 0f)
			{
				float cornerX = quarter == 0 ? startX + horizontalRadius : (quarter == 2 ? startX - horizontalRadius : startX);
				float cornerY = quarter == 1 ? startY + verticalRadius : (quarter == 3 ? startY - verticalRadius : startY);
				writer.WriteRaw(StringDecoder2.GetString(1580250973), ContentWriter8.FormatNumber(cornerX), ContentWriter8.FormatNumber(cornerY));
			}

			return;
		}

		// Control points lie kappa times the radius along each end's tangent. For quarter 0 from
		// (90, 0) with radii 10, they are about (95.52, 0) and (100, 4.48), and the curve ends at
		// (100, 10).
		switch (quarter)
		{
			case 0:
				WriteCurve(writer, startX + horizontalRadius * kappa, startY, startX + horizontalRadius, startY + verticalRadius - verticalRadius * kappa, startX + horizontalRadius, startY + verticalRadius);
				break;
			case 1:
				WriteCurve(writer, startX, startY + verticalRadius * kappa, startX - horizontalRadius + horizontalRadius * kappa, startY + verticalRadius, startX - horizontalRadius, startY + verticalRadius);
				break;
			case 2:
				WriteCurve(writer, startX - horizontalRadius * kappa, startY, startX - horizontalRadius, startY - verticalRadius + verticalRadius * kappa, startX - horizontalRadius, startY - verticalRadius);
				break;
			case 3:
				WriteCurve(writer, startX, startY - verticalRadius * kappa, startX + horizontalRadius - horizontalRadius * kappa, startY - verticalRadius, startX + horizontalRadius, startY - verticalRadius);
				break;
			default:
				break;
		}
	}

	private static void WriteCurve(ContentWriter8 writer, float x1, float y1, float x2, float y2, float x3, float y3)
	{
		writer.WriteRaw(StringDecoder2.GetString(1580250983), ContentWriter8.FormatNumber(x1), ContentWriter8.FormatNumber(y1), ContentWriter8.FormatNumber(x2), ContentWriter8.FormatNumber(y2), ContentWriter8.FormatNumber(x3), ContentWriter8.FormatNumber(y3));
	}

	private static float ClampRadius(float value, float size)
	{
		// Negative radii become 0 and others are capped at half the side: (3, 10) stays 3 and (8,
		// 10) becomes 5.
		if (value < 0f)
		{
			return 0f;
		}

		return System.Math.Min(value, size / 2f);
	}

	private static bool NearlyEqual(float left, float right)
	{
		return System.Math.Abs(left - right) < 0.01f;
	}
}
