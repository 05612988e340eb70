/*
 * Resolves a list of quantities into item results within a context.
 */
using System.Collections.Generic;

internal interface IItemResolver
{
    List<ItemResult> ResolveItems(List<IQuantity> items, ItemContext context);
}
