using System.Collections.Generic;

/// <summary>
/// Symbol map with named-item operations. Every member except RemoveAllNamed takes no arguments and
/// returns INestedNode, and RemoveAllNamed takes a string.
/// </summary>
internal interface INamedNodeMap : ISymbolMap, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
	INestedNode GetNamedItem();

	INestedNode SetNamedItem();

	INestedNode RemoveNamedItem();

	INestedNode GetItem();

	INestedNode GetLength();

	INestedNode GetNamespaceItem();

	INestedNode SetNamespaceItem();

	INestedNode RemoveNamespaceItem();

	INestedNode GetNamedKeys();

	INestedNode GetNamedValues();

	void RemoveAllNamed(string A_0);
}
