/*
 * Exposes page items as a read-only list.
 */
using System.Collections.Generic;

internal interface IItemsProvider
{
    IReadOnlyList<PageItem> GetItems();
}
