/// <summary>
/// Read-only accessors for an annotation's tab stops, hidden state, text, color, name, owner and
/// fill string; none of its members changes those values.
/// </summary>
internal interface IAnnotationInfo
{
	yjd GetTabStops();

	bool IsHidden();

	string GetText();

	xff GetColor();

	string GetName();

	string GetOwner();

	string GetFill();
}
