/*
 * Keeps factory providers in a List read through GetItems and extended through AddItem.
 */
using System.Collections.Generic;

internal interface IItemCollection6
{
    List<IFactoryProvider> GetItems();
    void AddItem(IFactoryProvider item);
}
