/*
 * Keyed collection of document nodes that enumerates as string-to-IDocumentNode pairs. It also
 * exposes a schema, a default, key and value views, and a cursor.
 */
using System.Collections.Generic;

internal interface IAttributeDictionary : INamedNodeCollection, IDocumentNode, INodeBase, IEnumerable<KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
	INamedItem GetSchema();

	IDocumentNode GetDefault();

	IBooleanValue GetKeys();

	IBooleanValue GetValues2();

	bool IsReadOnly2();

	bool IsFixedSize();

	EntryCursor GetCursor();
}
