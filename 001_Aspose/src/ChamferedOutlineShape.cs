/*
 * Builds the outline of a rectangle with diagonally cut corners, and the inset rectangle used as
 * its bounds. BuildPath and GetInnerRect derive two cut lengths the same way. They come from the
 * frame's first and second adjust values, scaled by the shorter side over ShapeScale. With no
 * frame, a default cut of 16% of the shorter side goes in the second slot. BuildPath draws six
 * points when one cut is nonzero, eight when both are, and a plain rectangle when neither is.
 * RenderContext2.Orientation picks the corners each cut lands on. Arrange passes the inset
 * rectangle to SetBounds.
 */
using System;
using System.Linq;


#nullable disable
internal sealed class ChamferedOutlineShape : ShapeBase
{
	/// <summary>
	/// The shape options go to the base class as a ShapeObject; this class keeps no fields of its
	/// own.
	/// </summary>
	internal ChamferedOutlineShape(RenderContext diagrSp, float left, float top, ShapeOptions2 customShape)
		: base(diagrSp, left, top, (ShapeObject)customShape)
	{
	}

	/// <summary>
	/// Returns a new GraphicsPath on each call. num is the first cut length and num2 the second;
	/// both are recomputed from baseRect, so the same adjust values give larger cuts on a larger
	/// rectangle.
	/// </summary>
	internal override System.Drawing.Drawing2D.GraphicsPath BuildPath(System.Drawing.RectangleF baseRect)
	{
		float num = 0f;
		float num2 = 0f;
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		// Six points serve the cases with a single nonzero cut; eight serve the case where both
		// cuts are nonzero and every corner is trimmed.
		System.Drawing.PointF[] array = new System.Drawing.PointF[6];
		System.Drawing.PointF[] array2 = new System.Drawing.PointF[8];
		// With no frame the final else branch applies a fixed default cut. A frame with no adjust
		// values instead gives zero cuts and a plain rectangle.
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().AdjustValues.Count > 0)
			{
				// Cut length is min(width, height) × adjust value ÷ ShapeScale. For a 100 × 60
				// rectangle, an adjust value equal to half of ShapeScale gives 60 × 0.5 = 30.
				num = Math.Min(baseRect.Width, baseRect.Height) * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;
				// AdjustValues[1] is read only when present; one value leaves the second cut at 0.
				if (RenderContext2.GetFrame().AdjustValues.Count > 1)
				{
					num2 = Math.Min(baseRect.Width, baseRect.Height) * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / ShapeScale;
				}
			}
			else
			{
				num = 0f;
				num2 = 0f;
			}
			// Only whether each cut is exactly zero picks the branch. A negative cut counts as
			// nonzero here, while GetInnerRect ignores cuts that are zero or below.
			if (num != 0f && num2 == 0f)
			{
				// In cases 2 and 4 the first cut trims the top-right and bottom-left corners; case
				// 3 trims top-left and bottom-right. An Orientation outside 1 to 4 matches no case
				// and leaves every point at its default (0, 0).
				switch (RenderContext2.Orientation)
				{
				case 1:
					array[0] = new System.Drawing.PointF(baseRect.X, baseRect.Y);
					array[1] = new System.Drawing.PointF(baseRect.Right, baseRect.Y);
					array[2] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom - num);
					array[3] = new System.Drawing.PointF(baseRect.Right - num, baseRect.Bottom);
					array[4] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom);
					array[5] = new System.Drawing.PointF(baseRect.X, num + baseRect.Y);
					break;
				case 2:
					array[0] = new System.Drawing.PointF(baseRect.X, baseRect.Y);
					array[1] = new System.Drawing.PointF(baseRect.Right - num, baseRect.Y);
					array[2] = new System.Drawing.PointF(baseRect.Right, num + baseRect.Y);
					array[3] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom);
					array[4] = new System.Drawing.PointF(num + baseRect.X, baseRect.Bottom);
					array[5] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom - num);
					break;
				case 3:
					array[0] = new System.Drawing.PointF(num + baseRect.X, baseRect.Y);
					array[1] = new System.Drawing.PointF(baseRect.Right, baseRect.Y);
					array[2] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom - num);
					array[3] = new System.Drawing.PointF(baseRect.Right - num, baseRect.Bottom);
					array[4] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom);
					array[5] = new System.Drawing.PointF(baseRect.X, num + baseRect.Y);
					break;
				case 4:
					array[0] = new System.Drawing.PointF(baseRect.X, baseRect.Y);
					array[1] = new System.Drawing.PointF(baseRect.Right - num, baseRect.Y);
					array[2] = new System.Drawing.PointF(baseRect.Right, num + baseRect.Y);
					array[3] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom);
					array[4] = new System.Drawing.PointF(num + baseRect.X, baseRect.Bottom);
					array[5] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom - num);
					break;
				}
				// The segments run around the outline in point order, and the last one returns to
				// array[0].
				graphicsPath.AddLine(array[0], array[1]);
				graphicsPath.AddLine(array[1], array[2]);
				graphicsPath.AddLine(array[2], array[3]);
				graphicsPath.AddLine(array[3], array[4]);
				graphicsPath.AddLine(array[4], array[5]);
				graphicsPath.AddLine(array[5], array[0]);
			}
			else if (num == 0f && num2 != 0f)
			{
				// Only the second cut is set here. Cases 1 and 3 trim top-right and bottom-left,
				// and cases 2 and 4 trim top-left and bottom-right.
				switch (RenderContext2.Orientation)
				{
				case 1:
					array[0] = new System.Drawing.PointF(baseRect.X, baseRect.Y);
					array[1] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Y);
					array[2] = new System.Drawing.PointF(baseRect.Right, num2 + baseRect.Y);
					array[3] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom);
					array[4] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Bottom);
					array[5] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom - num2);
					break;
				case 2:
					array[0] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Y);
					array[1] = new System.Drawing.PointF(baseRect.Right, baseRect.Y);
					array[2] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom - num2);
					array[3] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Bottom);
					array[4] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom);
					array[5] = new System.Drawing.PointF(baseRect.X, num2 + baseRect.Y);
					break;
				case 3:
					array[0] = new System.Drawing.PointF(baseRect.X, baseRect.Y);
					array[1] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Y);
					array[2] = new System.Drawing.PointF(baseRect.Right, num2 + baseRect.Y);
					array[3] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom);
					array[4] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Bottom);
					array[5] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom - num2);
					break;
				case 4:
					array[0] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Y);
					array[1] = new System.Drawing.PointF(baseRect.Right, baseRect.Y);
					array[2] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom - num2);
					array[3] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Bottom);
					array[4] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom);
					array[5] = new System.Drawing.PointF(baseRect.X, num2 + baseRect.Y);
					break;
				}
				graphicsPath.AddLine(array[0], array[1]);
				graphicsPath.AddLine(array[1], array[2]);
				graphicsPath.AddLine(array[2], array[3]);
				graphicsPath.AddLine(array[3], array[4]);
				graphicsPath.AddLine(array[4], array[5]);
				graphicsPath.AddLine(array[5], array[0]);
			}
			else if (num != 0f && num2 != 0f)
			{
				// Every corner is trimmed. In cases 1 and 3 the first cut sits on top-left and
				// bottom-right, and the second on top-right and bottom-left. Cases 2 and 4 swap
				// the two lengths between those corner pairs.
				switch (RenderContext2.Orientation)
				{
				case 1:
					array2[0] = new System.Drawing.PointF(num + baseRect.X, baseRect.Y);
					array2[1] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Y);
					array2[2] = new System.Drawing.PointF(baseRect.Right, num2 + baseRect.Y);
					array2[3] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom - num);
					array2[4] = new System.Drawing.PointF(baseRect.Right - num, baseRect.Bottom);
					array2[5] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Bottom);
					array2[6] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom - num2);
					array2[7] = new System.Drawing.PointF(baseRect.X, num + baseRect.Y);
					break;
				case 2:
					array2[0] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Y);
					array2[1] = new System.Drawing.PointF(baseRect.Right - num, baseRect.Y);
					array2[2] = new System.Drawing.PointF(baseRect.Right, num + baseRect.Y);
					array2[3] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom - num2);
					array2[4] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Bottom);
					array2[5] = new System.Drawing.PointF(num + baseRect.X, baseRect.Bottom);
					array2[6] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom - num);
					array2[7] = new System.Drawing.PointF(baseRect.X, num2 + baseRect.Y);
					break;
				case 3:
					array2[0] = new System.Drawing.PointF(num + baseRect.X, baseRect.Y);
					array2[1] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Y);
					array2[2] = new System.Drawing.PointF(baseRect.Right, num2 + baseRect.Y);
					array2[3] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom - num);
					array2[4] = new System.Drawing.PointF(baseRect.Right - num, baseRect.Bottom);
					array2[5] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Bottom);
					array2[6] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom - num2);
					array2[7] = new System.Drawing.PointF(baseRect.X, num + baseRect.Y);
					break;
				case 4:
					array2[0] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Y);
					array2[1] = new System.Drawing.PointF(baseRect.Right - num, baseRect.Y);
					array2[2] = new System.Drawing.PointF(baseRect.Right, num + baseRect.Y);
					array2[3] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom - num2);
					array2[4] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Bottom);
					array2[5] = new System.Drawing.PointF(num + baseRect.X, baseRect.Bottom);
					array2[6] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom - num);
					array2[7] = new System.Drawing.PointF(baseRect.X, num2 + baseRect.Y);
					break;
				}
				graphicsPath.AddLine(array2[0], array2[1]);
				graphicsPath.AddLine(array2[1], array2[2]);
				graphicsPath.AddLine(array2[2], array2[3]);
				graphicsPath.AddLine(array2[3], array2[4]);
				graphicsPath.AddLine(array2[4], array2[5]);
				graphicsPath.AddLine(array2[5], array2[6]);
				graphicsPath.AddLine(array2[6], array2[7]);
				graphicsPath.AddLine(array2[7], array2[0]);
			}
			else if (num == 0f && num2 == 0f)
			{
				// Zero in both slots, as with a frame that has no adjust values, draws the plain
				// rectangle.
				graphicsPath.AddRectangle(baseRect);
			}
		}
		else
		{
			// The default cut is stored in num2, so it follows the second-cut corner layout. For a
			// 100 × 60 rectangle it is 60 × 0.16 = 9.6.
			num2 = Math.Min(baseRect.Width, baseRect.Height) * 0.16f;
			// Same corner layout as the second-cut-only branch: cases 1 and 3 trim top-right and
			// bottom-left, and cases 2 and 4 trim top-left and bottom-right.
			switch (RenderContext2.Orientation)
			{
			case 1:
				array[0] = new System.Drawing.PointF(baseRect.X, baseRect.Y);
				array[1] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Y);
				array[2] = new System.Drawing.PointF(baseRect.Right, num2 + baseRect.Y);
				array[3] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom);
				array[4] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Bottom);
				array[5] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom - num2);
				break;
			case 2:
				array[0] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Y);
				array[1] = new System.Drawing.PointF(baseRect.Right, baseRect.Y);
				array[2] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom - num2);
				array[3] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Bottom);
				array[4] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom);
				array[5] = new System.Drawing.PointF(baseRect.X, num2 + baseRect.Y);
				break;
			case 3:
				array[0] = new System.Drawing.PointF(baseRect.X, baseRect.Y);
				array[1] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Y);
				array[2] = new System.Drawing.PointF(baseRect.Right, num2 + baseRect.Y);
				array[3] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom);
				array[4] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Bottom);
				array[5] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom - num2);
				break;
			case 4:
				array[0] = new System.Drawing.PointF(num2 + baseRect.X, baseRect.Y);
				array[1] = new System.Drawing.PointF(baseRect.Right, baseRect.Y);
				array[2] = new System.Drawing.PointF(baseRect.Right, baseRect.Bottom - num2);
				array[3] = new System.Drawing.PointF(baseRect.Right - num2, baseRect.Bottom);
				array[4] = new System.Drawing.PointF(baseRect.X, baseRect.Bottom);
				array[5] = new System.Drawing.PointF(baseRect.X, num2 + baseRect.Y);
				break;
			}
			graphicsPath.AddLine(array[0], array[1]);
			graphicsPath.AddLine(array[1], array[2]);
			graphicsPath.AddLine(array[2], array[3]);
			graphicsPath.AddLine(array[3], array[4]);
			graphicsPath.AddLine(array[4], array[5]);
			graphicsPath.AddLine(array[5], array[0]);
		}
		// CloseFigure ends the current figure, closing the outline from its last point back to its
		// first.
		graphicsPath.CloseFigure();
		return graphicsPath;
	}

	/// <summary>
	/// Computes the inset rectangle from the frame's current rectangle and stores it through
	/// SetBounds; no path is built here.
	/// </summary>
	internal override void Arrange()
	{
		System.Drawing.RectangleF baseRect = GetInnerRect(RenderContext2.GetRectangle());
		SetBounds(baseRect);
	}

	/// <summary>
	/// Repeats BuildPath's cut calculation on baseRect, then insets all four sides by half of the
	/// larger cut. If neither cut is positive, baseRect comes back unchanged.
	/// </summary>
	private System.Drawing.RectangleF GetInnerRect(System.Drawing.RectangleF baseRect)
	{
		float num = 0f;
		float num2 = 0f;
		if (RenderContext2.GetFrame() != null)
		{
			if (RenderContext2.GetFrame().AdjustValues.Count > 0)
			{
				num = Math.Min(baseRect.Width, baseRect.Height) * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[0]) / ShapeScale;
				if (RenderContext2.GetFrame().AdjustValues.Count > 1)
				{
					num2 = Math.Min(baseRect.Width, baseRect.Height) * Convert.ToSingle(RenderContext2.GetFrame().AdjustValues[1]) / ShapeScale;
				}
			}
			else
			{
				num = 0f;
				num2 = 0f;
			}
		}
		else
		{
			// Same 16% default that BuildPath uses when there is no frame.
			num2 = Math.Min(baseRect.Width, baseRect.Height) * 0.16f;
		}
		// Cuts of zero or below need no inset; this includes a frame with no adjust values.
		if (num <= 0f && num2 <= 0f)
		{
			return baseRect;
		}
		System.Drawing.RectangleF result = new System.Drawing.RectangleF(baseRect.X, baseRect.Y, baseRect.Width, baseRect.Height);
		float num3 = num / 2f;
		float num4 = num2 / 2f;
		// num5 is the larger half-cut, or num4 when the two are equal. For a 100 × 60 rectangle
		// with no frame, num2 = 9.6, so num3 = 0, num4 = 4.8 and the inset is 4.8.
		float num5 = ((!(num3 > num4)) ? num4 : num3);
		float height = num5;
		float width = num5;
		float height2 = num5;
		// X and Y move in by the inset once, while Width and Height shrink by it twice, trimming
		// each side equally. height, width and height2 all hold that same value. The 100 × 60
		// rectangle at (0, 0) becomes (4.8, 4.8) with size 90.4 × 50.4.
		result.X += num5;
		result.Width -= num5;
		result.Width -= height;
		result.Y += width;
		result.Height -= width;
		result.Height -= height2;
		return result;
	}
}
