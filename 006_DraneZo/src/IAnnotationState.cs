/// <summary>
/// Holds annotation view state: a selection flag, a settable border style and a read-only tag
/// object.
/// </summary>
internal interface IAnnotationState
{
	bool IsSelected();
	void SetSelected(bool value);
	BorderStyle GetBorder();
	void SetBorder(BorderStyle border);
	object GetTag();
}
