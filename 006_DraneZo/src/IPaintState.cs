/*
 * Maps ValuePair6 and Formula2 inputs to positions, and holds an origin point and a rotated flag.
 * It also reports width, height, a box, a stroke style and created content, and the last two carry
 * SkipPort(true).
 */
using DraneZo.Operators;
using DraneZo;
using System.Drawing;

internal interface IPaintState
{
	System.Drawing.PointF GetPosition(ValuePair6 recordNumber);
	double GetPosition(Formula2 point, bool relativeToAxisCenter);
	void SetSize(double r, double phi);
	System.Drawing.PointF GetOrigin();
	void SetOrigin(System.Drawing.PointF pt);
	ILocaleNumberParser GetBox();
	[SkipPort(true)]
	StrokeStyle5 GetStrokeStyle();
	[SkipPort(true)]
	ScaledSource CreateContent(IChainable2 point, GraphicsPath2 dataPoints);
	double GetWidth();
	double GetHeight();
	bool IsRotated();
	void SetRotated(bool value);
}
