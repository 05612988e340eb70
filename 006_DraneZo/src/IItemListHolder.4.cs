/*
 * Exposes a List of result providers and an AddItem method that appends one provider.
 */
using System.Collections.Generic;

internal interface IItemListHolder
{
    List<IResultProvider2> GetItems();
    void AddItem(IResultProvider2 item);
}
