/*
 * Exposes a parent INode, a list of child nodes, and whether the list is deleted.
 */
using System.Collections.Generic;

internal interface IItemList2
{
    INode GetParent();
    List<INode> GetItems();
    bool IsDeleted();
}
