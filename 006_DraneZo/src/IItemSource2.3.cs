/*
 * Supplies window states as an enumerable sequence.
 */
using System.Collections.Generic;

internal interface IItemSource2
{
    IEnumerable<IWindowState> GetItems();
}
