/*
 * Supplies items for a query by first adding the item given at construction to the project's item
 * list and then returning the base collection. The add happens on every call.
 */
using System.Collections.Generic;

internal sealed class ItemCollector : ItemSourceBase
{
    private readonly CollectedItem registeredItem;

    internal ItemCollector(EnumerationContext context, CollectedItem item) : base(context)
    {
        registeredItem = item;
    }

    internal override IEnumerable<Item> CollectItems(QueryRequest request, EnumerationContext context)
    {
        ItemList items = ((ProjectContext)GetOwner().Context).GetService<ItemService>().GetItems();
        items.Add(registeredItem);
        return base.CollectItems(request, context);
    }
}
