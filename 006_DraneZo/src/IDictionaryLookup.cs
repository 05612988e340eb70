/// <summary>
/// Resolves a string key, in the context of an XML document node, to an IPainter2.
/// </summary>
internal interface IDictionaryLookup
{
	IPainter2 Lookup(string key, IXmlDocumentNode node);
}
