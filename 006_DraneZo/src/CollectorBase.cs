/*
 * Walks page content and appends a converted copy of every reported item to a list supplied by the
 * caller, which it holds by reference and fills in place.
 */
using System.Collections.Generic;

internal abstract partial class CollectorBase
{
	private sealed partial class ItemCollector : ContentWalker
	{
		public ItemCollector(CollectorContext context, List<ContentItem> items, IPageChildren children) : base(context, children, 0)
		{
			collectedItems = items;
		}

		protected override void AddItem(ContentItem[] path, ContentItem item)
		{
			ContentItem created = CreateItem(item);
			collectedItems.Add(created);
		}
	}
}
