/*
 * Named collection of document nodes, enumerable as string-keyed pairs, with accessors for the
 * first, last, parent, child, previous, next, root, current, default and sibling nodes. SelectNode
 * takes a name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INamedNodeSet : IPdfDictionary, IDocumentNode3, IChildCollection, IEnumerable<KeyValuePair<string, IDocumentNode3>>, IEnumerable
{
    IDomNode GetFirstNode();

    IDomNode GetLastNode();

    IDomNode GetParentNode();

    IDomNode GetChildNode();

    IDomNode GetPreviousNode();

    IDomNode GetNextNode();

    IDomNode GetRootNode();

    IDomNode GetCurrentNode();

    IDomNode GetDefaultNode();

    IDomNode GetSiblingNode();

    void SelectNode(string name);
}
