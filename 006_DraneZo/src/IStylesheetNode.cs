/// <summary>
/// COM-visible style sheet node whose href, title, media text, owner node and disabled flag all
/// have setters, while the parent sheet can only be read.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Attribute2(IAttributeValue2.All)]
internal interface IStylesheetNode
{
	string GetHref();
	void SetHref(string href);
	string GetTitle();
	void SetTitle(string title);
	string GetMediaText();
	void SetMediaText(string mediaText);
	IOwnerNode GetOwnerNode();
	void SetOwnerNode(IOwnerNode ownerNode);
	IParentStyleSheet GetParentSheet();
	bool IsDisabled();
	void SetDisabled(bool disabled);
}
