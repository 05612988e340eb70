/*
 * Yields its data sources as an IEnumerable.
 */
using System.Collections.Generic;

internal interface IItemSource
{
    IEnumerable<IDataSource2> GetItems();
}
