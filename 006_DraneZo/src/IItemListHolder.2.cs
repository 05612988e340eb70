/*
 * Declares get and set access to a whole list of ItemRecord.
 */
using System.Collections.Generic;

internal interface IItemListHolder
{
    List<ItemRecord> GetItems();
    void SetItems(List<ItemRecord> items);
}
