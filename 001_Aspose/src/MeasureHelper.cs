/*
 * Measures the point extent of a GraphicsPath and converts the resulting size into the units of a
 * RenderContext. Both bounds methods scan PathPoints for the minimum and maximum X and Y and
 * subtract the incoming width and height. They pass the differences to TryConvertToPixels, which
 * writes back into the same ref width and height. The two differ only in how the minimum enters
 * the sum.
 */
using System.Drawing.Drawing2D;

internal sealed class MeasureHelper
{
	public MeasureHelper()
	{
	}

	public static bool TryGetPathBoundsFromMax(RenderContext context, GraphicsPath path, ref float width, ref float height)
	{
		// An empty path reports false and leaves width and height untouched.
		if (path.PointCount <= 0)
		{
			return false;
		}
		System.Drawing.PointF[] pathPoints = path.PathPoints;
		float num = pathPoints[0].X;
		float num2 = pathPoints[0].Y;
		float num3 = pathPoints[0].X;
		float num4 = pathPoints[0].Y;
		int v = 1;
		for (int num5 = pathPoints.Length; v < num5; v++)
		{
			if (pathPoints[v].X < num3)
			{
				num3 = pathPoints[v].X;
			}
			if (pathPoints[v].Y < num4)
			{
				num4 = pathPoints[v].Y;
			}
			if (pathPoints[v].X > num)
			{
				num = pathPoints[v].X;
			}
			if (pathPoints[v].Y > num2)
			{
				num2 = pathPoints[v].Y;
			}
		}
		// Only a minimum below zero contributes, and it contributes its absolute value. Example: X
		// from -5 to 20 gives 5 + 20 = 25, while X from 3 to 20 gives 0 + 20 = 20, each before
		// width is subtracted.
		if (num3 < 0f)
		{
			num3 = 0f - num3;
		}
		else
		{
			num3 = 0f;
		}
		if (num4 < 0f)
		{
			num4 = 0f - num4;
		}
		else
		{
			num4 = 0f;
		}
		return TryConvertToPixels(context, num3 + num - width, num4 + num2 - height, ref width, ref height);
	}

	public static bool TryGetPathBoundsFromMin(RenderContext context, GraphicsPath path, ref float width, ref float height)
	{
		if (path.PointCount <= 0)
		{
			return false;
		}
		System.Drawing.PointF[] pathPoints = path.PathPoints;
		float num = pathPoints[0].X;
		float num2 = pathPoints[0].Y;
		float num3 = pathPoints[0].X;
		float num4 = pathPoints[0].Y;
		int v = 1;
		for (int num5 = pathPoints.Length; v < num5; v++)
		{
			if (pathPoints[v].X < num3)
			{
				num3 = pathPoints[v].X;
			}
			if (pathPoints[v].Y < num4)
			{
				num4 = pathPoints[v].Y;
			}
			if (pathPoints[v].X > num)
			{
				num = pathPoints[v].X;
			}
			if (pathPoints[v].Y > num2)
			{
				num2 = pathPoints[v].Y;
			}
		}
		// Here the minimum is added as it is, so X from 3 to 20 gives 23 before width is
		// subtracted.
		return TryConvertToPixels(context, num3 + num - width, num4 + num2 - height, ref width, ref height);
	}

	/// <summary>
	/// Values are scaled by the context's OffsetX and OffsetY per unit. Point divides by 72,
	/// Document divides by 300, and Millimeter multiplies by 0.03937008, which is 1/25.4. Inch
	/// multiplies directly, while Display and Pixel pass through unchanged. World and any other
	/// unit return false and leave the results untouched.
	/// </summary>
	public static bool TryConvertToPixels(RenderContext context, float valueX, float valueY, ref float resultX, ref float resultY)
	{
		System.Drawing.GraphicsUnit v = context.Unit();
		float x = context.OffsetX();
		float y = context.OffsetY();
		if (v == System.Drawing.GraphicsUnit.World)
		{
			return false;
		}
		if (v == System.Drawing.GraphicsUnit.Display || v == System.Drawing.GraphicsUnit.Pixel)
		{
			resultX = valueX;
			resultY = valueY;
			return true;
		}
		if (v == System.Drawing.GraphicsUnit.Point)
		{
			resultX = 1f / 72f * x * valueX;
			resultY = 1f / 72f * y * valueY;
			return true;
		}
		if (v == System.Drawing.GraphicsUnit.Inch)
		{
			resultX = x * valueX;
			resultY = y * valueY;
			return true;
		}
		if (v == System.Drawing.GraphicsUnit.Document)
		{
			resultX = 1f / 300f * x * valueX;
			resultY = 1f / 300f * y * valueY;
			return true;
		}
		if (v == System.Drawing.GraphicsUnit.Millimeter)
		{
			resultX = 0.03937008f * x * valueX;
			resultY = 0.03937008f * y * valueY;
			return true;
		}
		return false;
	}
}
