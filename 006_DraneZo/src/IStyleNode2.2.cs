/*
 * Node in a style tree that can report whether it is the root and return its parent, its root, and
 * its children as an array or a list.
 */
using System.Collections.Generic;

internal interface IStyleNode2 : IContentNode, IContentElement, IPdfObject, INodeInfo, IIndexedCollection2 {
    bool IsRoot();
    IStyleNode2 GetParent();
    IStyleNode2 GetRoot();
    IStyleNode2[] GetChildren();
    IList<IStyleNode2> GetChildList();
}
