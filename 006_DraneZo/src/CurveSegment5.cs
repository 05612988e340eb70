/*
 * Mutable curve segment holding two control points, an end point and a StyleData, with no start
 * point of its own. The constructor routes every value through its setter and passes the fixed
 * values 4 and 14 to NameBase3.
 */
using System.Drawing;

internal sealed class CurveSegment5 : NameBase3
{
	private PointF control1;

	private PointF control2;

	private PointF endPoint;

	private StyleData style;

	public CurveSegment5(PointF control1, PointF control2, PointF endPoint, StyleData style)
		: base(4, 14)
	{
		SetControl1(control1);
		SetControl2(control2);
		SetEndPoint(endPoint);
		SetStyle(style);
	}

	public PointF GetControl1()
	{
		return control1;
	}

	public void SetControl1(PointF value)
	{
		control1 = value;
	}

	public PointF GetControl2()
	{
		return control2;
	}

	public void SetControl2(PointF value)
	{
		control2 = value;
	}

	public PointF GetEndPoint()
	{
		return endPoint;
	}

	public void SetEndPoint(PointF value)
	{
		endPoint = value;
	}

	public StyleData GetStyle()
	{
		return style;
	}

	public void SetStyle(StyleData value)
	{
		style = value;
	}
}
