/*
 * Named node collection extending IEntryCollection3, returning its source text node, a second
 * parent collection, normalized and unwrapped forms of itself, header, footer, style array and
 * metrics.
 */
using System.Collections.Generic;

internal interface IDocumentNode4 : IEntryCollection3, INamedNodeCollection, IDocumentNode, INodeBase, IEnumerable<KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
	ITextNode GetSource();

	IEntryCollection3 GetParent6();

	IDocumentNode4 Normalize();

	IDocumentNode4 Unwrap();

	IDocumentNode GetItem();

	INamedNodeCollection GetHeader();

	INamedNodeCollection GetFooter();

	IPdfArray GetStyle4();

	IMeasurable2 GetMetrics();
}
