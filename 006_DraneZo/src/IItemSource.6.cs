/*
 * Source of IScopeNode items: first item, full List, and a check for any items.
 */
using System.Collections.Generic;

internal interface IItemSource
{
    IScopeNode GetFirstItem();
    List<IScopeNode> GetItems();
    bool HasItems();
}
