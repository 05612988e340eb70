/*
 * Tree-node contract for groups. It exposes children, parent list and attributes, leaf, root and
 * has-children tests, and first and last groups. It also lets items be replaced, removed or found
 * as a list of xip entries.
 */
using System.Collections.Generic;

internal interface IGroupNode : IDataCursor, IDocumentObject, IDomNode
{
    IGroupNode[] GetChildren6();
    IOwnedList GetParentNode4();
    xip[] GetAttributes4();
    bool IsLeaf();
    bool IsRoot();
    bool HasChildren();
    IGroupNode GetFirstGroup();
    IGroupNode GetLastGroup();
    void Replace(IDocumentObject oldItem, IDocumentObject newItem);
    List<xip> FindAll(IDocumentObject item);
    void Remove(IDocumentObject item);
}
