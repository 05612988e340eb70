/*
 * Extends ISymbolMap over string-to-IPdfObject pairs, adding named nodes, two INodeMapView
 * accessors and a length.
 */
using System.Collections.Generic;

internal interface INamedNodeMap2 : ISymbolMap, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>
{
	INamedValue2 GetNamedNodes();

	INodeMapView GetItem();

	INodeMapView GetIndexedItem();

	INumericValue2 GetLength();
}
