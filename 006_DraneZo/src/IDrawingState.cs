/*
 * Holds scale, opacity and visibility as get/set pairs, plus a layout setting and a point source.
 */
using DraneZo.Tagged;
using DraneZo;

internal interface IDrawingState
{
	void SetLayout(TextAlignment value);
	Node5 GetLayout();
	double GetScale();
	void SetScale(double value);
	double GetOpacity();
	void SetOpacity(double value);
	IPoint3Source GetPointSource();
	bool IsVisible();
	void SetVisible(bool value);
}
