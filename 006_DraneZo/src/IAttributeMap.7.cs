/*
 * String-keyed dictionary node of PDF objects, enumerable as key-value pairs, with parameterless
 * named-item, index, count, snapshot and sort queries that return IPageTreeNode, plus removal by
 * key.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAttributeMap : IDictionaryNode, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
	IPageTreeNode GetNamedItem();

	IPageTreeNode SetNamedItem();

	IPageTreeNode RemoveNamedItem();

	IPageTreeNode GetNamedItemNS();

	IPageTreeNode SetNamedItemNS();

	IPageTreeNode RemoveNamedItemNS();

	IPageTreeNode GetItemAt();

	IPageTreeNode GetCount();

	IPageTreeNode Snapshot();

	IPageTreeNode Sort();

	void Remove(string key);
}
