/// <summary>
/// Creates nodes and elements from source items, wraps elements, and attaches style sheet text.
/// </summary>
internal interface IElementFactory2
{
	gwe CreateNode(string name, SourceItem source);

	AttributeContext CreateElement(string name, SourceItem source);

	IInitializable2 WrapElement(AttributeContext element);

	void AttachStyleSheet(ICssStyleSheet styleSheet, string text);
}
