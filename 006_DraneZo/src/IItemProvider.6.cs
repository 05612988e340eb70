/*
 * Returns a list of INumericValue items for a given PolicyContext.
 */
using System.Collections.Generic;

internal interface IItemProvider
{
    List<INumericValue> GetItems(PolicyContext context);
}
