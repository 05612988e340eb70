/// <summary>
/// Resolves, finds and loads fonts for a node, and registers style sheets with their base URIs.
/// </summary>
internal interface IFontResolver
{
	nwa ResolveFont(string name, DomNodeBase node);

	ElementStore FindFont(string name, DomNodeBase node);

	ILoadable LoadFont(ElementStore element);

	void AddStyleSheet(IStyleSheet2 styleSheet, string baseUri);
}
