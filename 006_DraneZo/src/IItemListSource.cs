/*
 * Exposes its bhm items only through a read-only list.
 */
using System.Collections.Generic;

interface IItemListSource
{
    IReadOnlyList<bhm> GetItems();
}
