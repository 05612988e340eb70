/*
 * Gets and replaces one list of ayy items.
 */
using System.Collections.Generic;

internal interface IItemList
{
    List<ayy> GetItems();

    void SetItems(List<ayy> arg0);
}
