/*
 * A mutable point with an angle and two margins, all zero unless given. Every constructor ends in
 * the (Vector2D, double) one. The margin setters throw ArgumentOutOfRangeException for negative
 * values and keep the old value; the point and angle setters accept anything.
 */
using System;

internal sealed class PointWithOffsets
{
	private Vector2D point;

	private double leftMargin;

	private double rightMargin;

	private double angle;

	public PointWithOffsets()
		: this(Vector2D.Zero())
	{
	}

	public PointWithOffsets(double x, double y)
		: this(new Vector2D(x, y), 0.0)
	{
	}

	public PointWithOffsets(double x, double y, double beginningAngle)
		: this(new Vector2D(x, y), beginningAngle)
	{
	}

	public PointWithOffsets(Vector2D beginningPoint)
		: this(beginningPoint, 0.0)
	{
	}

	public PointWithOffsets(Vector2D beginningPoint, double beginningAngle)
	{
		point = beginningPoint;
		angle = beginningAngle;
		leftMargin = 0.0;
		rightMargin = 0.0;
	}

	public Vector2D GetPoint()
	{
		return point;
	}

	public void SetPoint(Vector2D endPoint)
	{
		point = endPoint;
	}

	public double GetLeftMargin()
	{
		return leftMargin;
	}

	/// <summary>
	/// Zero is accepted, and so is NaN, because NaN &lt; 0.0 is false.
	/// </summary>
	public void SetLeftMargin(double beginningArrowSizeScalingFactor)
	{
		if (beginningArrowSizeScalingFactor < 0.0)
		{
			throw new ArgumentOutOfRangeException(string.Empty, beginningArrowSizeScalingFactor, StringTable.GetString2(-231450187));
		}
		leftMargin = beginningArrowSizeScalingFactor;
	}

	public double GetRightMargin()
	{
		return rightMargin;
	}

	public void SetRightMargin(double endArrowSizeScalingFactor)
	{
		if (endArrowSizeScalingFactor < 0.0)
		{
			throw new ArgumentOutOfRangeException(string.Empty, endArrowSizeScalingFactor, StringTable.GetString2(-231450187));
		}
		rightMargin = endArrowSizeScalingFactor;
	}

	public double GetAngle()
	{
		return angle;
	}

	public void SetAngle(double endingAngle)
	{
		angle = endingAngle;
	}

	public override string ToString()
	{
		// Only the point is formatted; the margins and the angle do not appear.
		return string.Format(StringTable.GetString2(-231450509), StringTable.GetString2(-231450532), point);
	}
}
