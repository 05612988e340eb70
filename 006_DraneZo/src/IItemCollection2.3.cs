/*
 * Gets and replaces the list of NodeBase items.
 */
using System.Collections.Generic;

internal interface IItemCollection2
{
    List<NodeBase> GetItems();
    void SetItems(List<NodeBase> items);
}
