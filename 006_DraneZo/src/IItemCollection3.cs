/*
 * Holds IHolder items as a list, with a method to append one.
 */
using System.Collections.Generic;
internal interface IItemCollection3
{
    List<IHolder> GetItems();
    void AddItem(IHolder item);
}
