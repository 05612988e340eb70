/// <summary>
/// Read-only view of an element's kind, target and text fields, together with a validity check.
/// </summary>
internal interface IElementInfo
{
	IElementKind GetKind();

	bool IsValid();

	string GetName();

	IElementTarget GetTarget();

	string GetLabel();

	string GetTitle();

	string GetValue();
}
