/// <summary>
/// Box geometry read and written through getter and setter pairs for the edges, size, spacing and
/// padding, plus an enabled flag.
/// </summary>
internal interface IBoxModel
{
	/// <summary>
	/// Keep the returned model; the signature does not say whether this instance also changes.
	/// </summary>
	IBoxModel WithScale(float scale);

	int GetCount();

	string GetLabel();

	float GetLeft();

	void SetLeft(float value);

	float GetTop();

	void SetTop(float value);

	float GetRight();

	void SetRight(float value);

	float GetBottom();

	void SetBottom(float value);

	float GetWidth();

	void SetWidth(float value);

	float GetHeight();

	void SetHeight(float value);

	float GetSpacing();

	void SetSpacing(float value);

	float GetPadding();

	void SetPadding(float value);

	bool IsEnabled();

	void SetEnabled(bool value);
}
