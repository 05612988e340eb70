/*
 * DOM node contract for children, owner document, attributes, connection, visibility and lock
 * checks, cloning, parent, insertion before a reference, and child removal.
 */
using System.Collections.Generic;

internal interface IDomNode : ITreeNode2, IDocumentNode3, IChildCollection
{
    IDomNode[] GetChildren();

    IItemList2 GetOwnerDocument();

    IDomAttribute[] GetAttributes();

    bool IsConnected();

    bool IsVisible();

    bool IsLocked();

    IDomNode Clone();

    IDomNode GetParent();

    void InsertBefore(IDocumentNode3 node, IDocumentNode3 reference);

    List<IDomAttribute> FindAttributes(IDocumentNode3 node);

    void RemoveChild(IDocumentNode3 child);
}
