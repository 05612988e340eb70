/*
 * Produces a list of ItemInfo for a given MeasureContext.
 */
using System.Collections.Generic;

interface IItemProvider
{
    List<ItemInfo> GetItems(MeasureContext context);
}
