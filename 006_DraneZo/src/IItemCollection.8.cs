/*
 * Lists, adds and removes ITreeNode2 items, and accepts an IVisitor2.
 */
using System.Collections.Generic;

internal interface IItemCollection
{
    List<ITreeNode2> GetItems();

    void AddItem(ITreeNode2 item);

    void RemoveItem(ITreeNode2 item);

    void Accept(IVisitor2 visitor);
}
