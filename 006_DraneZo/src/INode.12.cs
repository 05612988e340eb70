/*
 * Declares a tree node that is also an enumerable key/value table. It gives its attributes,
 * document, namespace, first and last child, parent and siblings.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INode : IAttributeTable, IDictionaryItem, ISceneNode, IEnumerable<KeyValuePair<string, IDictionaryItem>>, IEnumerable
{
	IDescriptor GetAttributes();

	nfk GetFirstChild();

	INumericValue GetParentNode();

	fpm GetDocument();

	kra GetNamespace();

	nrl GetLastChild();

	INumericValue GetNextSibling();

	hhe GetPreviousSibling();
}
