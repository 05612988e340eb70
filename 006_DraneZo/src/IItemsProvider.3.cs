/*
 * Supplies a list of ItemHandlerBase items.
 */
using System.Collections.Generic;

internal interface IItemsProvider
{
	IList<ItemHandlerBase> GetItems();
}
