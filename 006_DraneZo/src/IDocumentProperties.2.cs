/// <summary>
/// Declares COM-visible document properties: settable title, author and subject strings, an action
/// link and a hidden flag, plus metadata that has a getter only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface IDocumentProperties
{
	string GetTitle();
	void SetTitle(string value);
	string GetAuthor();
	void SetAuthor(string value);
	string GetSubject();
	void SetSubject(string value);
	ActionLink GetAction();
	void SetAction(ActionLink action);
	DocumentMetadata GetMetadata();
	bool IsHidden();
	void SetHidden(bool value);
}
