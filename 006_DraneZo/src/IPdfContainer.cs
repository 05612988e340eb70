/*
 * Named node collection exposing header, footer, body, summary, appendix and catalog sections, a
 * trailer array and an attribute dictionary. FindItem accepts three key types, while TryFindItem
 * covers only two of them, returning success and the item through an out value.
 */
using System.Collections.Generic;

internal interface IPdfContainer : INamedNodeCollection, IDocumentNode, INodeBase, IEnumerable<KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
	INamedNodeCollection GetHeader();

	INamedNodeCollection GetFooter();

	INamedNodeCollection GetBody();

	INamedNodeCollection GetSummary();

	INamedNodeCollection GetAppendix();

	INamedNodeCollection GetCatalog();

	IPdfArray GetTrailer();

	AttributeMap<string, uzc> GetDictionary();

	INamedItem FindItem(IElementStyle2 key);

	INamedItem FindItem(aaoz key);

	INamedItem FindItem(FontSourceRecord key);

	bool TryFindItem(IElementStyle2 key, out INamedItem value);

	bool TryFindItem(aaoz key, out INamedItem value);
}
