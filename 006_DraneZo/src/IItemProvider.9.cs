/*
 * Supplies an enumerable sequence of IPageState2 items.
 */
using System.Collections.Generic;

interface IItemProvider
{
	IEnumerable<IPageState2> GetItems();
}
