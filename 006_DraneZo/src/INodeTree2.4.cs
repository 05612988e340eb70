/*
 * Declares a tree node over PdfObject content. It has children, parent, attributes, root, leaf and
 * empty checks, cloning and detaching, replacing one item with another, finding children and
 * appending.
 */
using System.Collections.Generic;

internal interface INodeTree2 : IContentNode, PdfObject, IDocumentNode3
{
    INodeTree2[] GetChildren();
    IItemList GetParent2();
    cca[] GetAttributes();
    bool IsEmpty();
    bool IsRoot();
    bool IsLeaf();
    INodeTree2 Clone4();
    INodeTree2 Detach();
    void Replace(PdfObject oldItem, PdfObject newItem);
    List<cca> FindChildren(PdfObject item);
    void Append(PdfObject item);
}
