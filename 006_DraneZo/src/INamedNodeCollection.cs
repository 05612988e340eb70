/*
 * Extends ISymbolMap over string-to-IPdfObject pairs, adding named nodes, span, content and matrix
 * accessors. It also returns first and last collections of its own type.
 */
using System.Collections.Generic;

internal interface INamedNodeCollection : ISymbolMap, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>
{
	INamedValue2 GetNamedNodes();

	IAttributeMap GetSpan();

	INamedNodeCollection GetFirst();

	INamedNodeCollection GetLast();

	IContentNode GetContent();

	IRealProperty GetMatrix();
}
