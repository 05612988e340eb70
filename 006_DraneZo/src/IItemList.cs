/*
 * Exposes a List of result sources, which callers get as a mutable list type, and adds items one
 * at a time.
 */
using System.Collections.Generic;

internal interface IItemList
{
    List<IResultSource> GetItems();

    void AddItem(IResultSource item);
}
