/*
 * Gets or replaces a whole List of Payload items at once.
 */
using System.Collections.Generic;

internal interface IItemList
{
    List<Payload>   GetItems();
    void   SetItems(List<Payload> items);
}
