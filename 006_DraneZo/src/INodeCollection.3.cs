/*
 * Node collection that is itself an element node, enumerable over elements, with name lookup,
 * array copy and attribute removal.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INodeCollection : IElementNode, IXmlNodeHandler, IItemList, IEnumerable<IElementNode>, IEnumerable
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IElementNode this[string name] { get; }

    hjv[] ToArray();
    void RemoveAttribute(string name);
}
