/*
 * Supplies an enumerable sequence of IReadableWriter items.
 */
using System.Collections.Generic;

internal interface IItemSource2
{
	IEnumerable<IReadableWriter> GetItems();
}
