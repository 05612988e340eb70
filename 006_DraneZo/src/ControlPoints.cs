using System.Drawing;

/// <summary>
/// Holds a start point, two control points, an end point and a stroke width. PointF is a struct, so
/// a returned point is a copy.
/// </summary>
internal sealed class ControlPoints
{
	private PointF startPoint;

	private PointF control1;

	private PointF control2;

	private PointF endPoint;

	private float strokeWidth;

	internal PointF GetStartPoint()
	{
		return startPoint;
	}

	internal void SetStartPoint(PointF startPoint)
	{
		this.startPoint = startPoint;
	}

	internal PointF GetControl1()
	{
		return control1;
	}

	internal void SetControl1(PointF control1)
	{
		this.control1 = control1;
	}

	internal PointF GetControl2()
	{
		return control2;
	}

	internal void SetControl2(PointF control2)
	{
		this.control2 = control2;
	}

	internal PointF GetEndPoint()
	{
		return endPoint;
	}

	internal void SetEndPoint(PointF endPoint)
	{
		this.endPoint = endPoint;
	}

	internal float GetStrokeWidth()
	{
		return strokeWidth;
	}

	internal void SetStrokeWidth(float strokeWidth)
	{
		this.strokeWidth = strokeWidth;
	}
}
