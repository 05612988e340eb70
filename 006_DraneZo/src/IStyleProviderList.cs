/*
 * Keeps IStyleProvider items in a List and offers an add operation.
 */
using System.Collections.Generic;

internal interface IStyleProviderList
{
    List<IStyleProvider> GetItems();
    void AddItem(IStyleProvider item);
}
