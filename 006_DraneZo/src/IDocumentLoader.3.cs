/// <summary>
/// Opens or creates documents from a path with font options, parses an element's result, and saves
/// a style sheet.
/// </summary>
internal interface IDocumentLoader
{
	DocumentHandle OpenDocument(string path, FontOptions options);

	Element4 CreateDocument(string path, FontOptions options);

	IReadinessFlag ParseResult(Element4 element);

	void Save(CSSStyleSheet styleSheet, string path);
}
