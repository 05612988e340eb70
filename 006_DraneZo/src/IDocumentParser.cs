/// <summary>
/// Two TryParse overloads return success and output a node, style and key; the second also takes an
/// IReadyState.
/// </summary>
internal interface IDocumentParser
{
	bool TryParse(string text, IPdfContainer container, ResourceContext context, bool include, bool allowDecode, out ITextNode node, out IElementStyle2 dict, out string key);

	bool TryParse(string text, IPdfContainer container, ResourceContext context, bool include, bool allowDecode, IReadyState readyState, out ITextNode node, out IElementStyle2 dict, out string key);
}
