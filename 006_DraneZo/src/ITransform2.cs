/// <summary>
/// Transform with an index and a label, plus read-write angle, offsets, scales, skews, width and
/// visibility. WithOpacity takes a float and returns an ITransform2.
/// </summary>
internal interface ITransform2
{
	ITransform2 WithOpacity(float pfIdx);
	int GetIndex();
	string GetLabel();
	float GetAngle();
	void SetAngle(float value);
	float GetOffsetX();
	void SetOffsetX(float value);
	float GetOffsetY();
	void SetOffsetY(float value);
	float GetScaleX();
	void SetScaleX(float value);
	float GetScaleY();
	void SetScaleY(float value);
	float GetSkewX();
	void SetSkewX(float value);
	float GetSkewY();
	void SetSkewY(float value);
	float GetWidth();
	void SetWidth(float value);
	bool IsVisible();
	void SetVisible(bool value);
}
