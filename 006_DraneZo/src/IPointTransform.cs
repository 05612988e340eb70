/*
 * Converts nha points to PointF and yov values to doubles along either axis, and keeps an origin,
 * a translation, per-axis scales and a clip flag alongside state, fill paint and pattern creation.
 */
using System.Drawing;

internal interface IPointTransform
{
	PointF TransformPoint(nha point);

	double TransformValue(yov value, bool horizontal);

	void Translate(double dx, double dy);

	PointF GetOrigin();

	void SetOrigin(PointF origin);

	IParser GetState();

	[jqq(true)]
	dtp GetFillPaint();

	[jqq(true)]
	iqm CreatePattern(INodeTransformer transformer, ICanvas canvas);

	double GetScaleX();

	double GetScaleY();

	bool IsClipped();

	void SetClipped(bool clipped);
}
