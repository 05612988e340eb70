/*
 * Extends ISymbolMap over string-to-IPdfObject pairs with named, indexed and single-value
 * accessors.
 */
using System.Collections.Generic;

internal interface INamedValueCollection : ISymbolMap, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>
{
	INamedValue2 GetNamed();

	skf GetIndexed();

	IPdfObject GetValue();
}
