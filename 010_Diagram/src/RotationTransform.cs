using System;
using System.Drawing;

/// <summary>
/// Transformation Class
/// 2D rotation transformation
/// </summary>
internal sealed class RotationTransform : IBoundsProvider
{
	/// <summary>
	/// Angle in degrees </summary>
	private float angle;
	/// <summary>
	/// Rotation center x-coordinate </summary>
	private float centerX;
	/// <summary>
	/// Rotation center y-coordinate </summary>
	private float centerY;

	public RotationTransform()
	{
	}

	/// <returns> the Angle </returns>
	public float Angle()
	{
		return angle;
	}

	/// <param name="value"> Angle to set </param>
	public void Angle(float value)
	{
		angle = value;
	}

	/// <returns> float </returns>
	public float CenterX()
	{
		return centerX;
	}

	/// <param name="value"> float </param>
	public void CenterX(float value)
	{
		centerX = value;
	}

	/// <returns> float </returns>
	public float CenterY()
	{
		return centerY;
	}

	/// <param name="value"> float </param>
	public void CenterY(float value)
	{
		centerY = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public AnchorKind GetDefaultMode()
	{
		return AnchorKind.Rotated;
	}

	/// <summary>
	/// Rotates a point about (centerX, centerY) by angle degrees; with angle 90, center (0,0),
	/// point (1,0) becomes about (0,1).
	/// </summary>
	public PointF TransformPoint(PointF point)
	{
		double radians = angle * Math.PI / 180;
		float dx = point.X - centerX;
		float dy = point.Y - centerY;
		float x = (float)(centerX + (dx * Math.Cos(radians)) - (dy * Math.Sin(radians)));
		float y = (float)(centerY + (dx * Math.Sin(radians)) + (dy * Math.Cos(radians)));
		return new PointF(x, y);
	}

	/// <summary>
	/// Returns the axis-aligned bounding box of the rotated rectangle's four corners, so the result
	/// can be larger than the input.
	/// </summary>
	public RectangleF TransformRectangle(RectangleF rect)
	{
		float left, top, right, bottom;


		PointF topLeft =  TransformPoint(new PointF(rect.X, rect.Y));
		PointF topRight =  TransformPoint(new PointF(rect.X + rect.Width, rect.Y));
		PointF bottomLeft =  TransformPoint(new PointF(rect.X, rect.Y + rect.Height));
		PointF bottomRight =  TransformPoint(new PointF(rect.X + rect.Width, rect.Y + rect.Height));

		left = Math.Min(Math.Min(topLeft.X, topRight.X), Math.Min(bottomLeft.X, bottomRight.X));

		top = Math.Min(Math.Min(topLeft.Y, topRight.Y), Math.Min(bottomLeft.Y, bottomRight.Y));

		right = Math.Max(Math.Max(topLeft.X, topRight.X), Math.Max(bottomLeft.X, bottomRight.X));

		bottom = Math.Max(Math.Max(topLeft.Y, topRight.Y), Math.Max(bottomLeft.Y, bottomRight.Y));
		return new RectangleF(left, top, right - left, bottom - top);
	}
}
