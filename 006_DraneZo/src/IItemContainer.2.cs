/*
 * Holds IStyleProvider items, returns them as a List and adds them one at a time.
 */
using System.Collections.Generic;

internal interface IItemContainer
{
    List<IStyleProvider> GetItems();

    void AddItem(IStyleProvider item);
}
