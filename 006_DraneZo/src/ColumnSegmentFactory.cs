/*
 * Builds one ColumnSegment per item of ItemContainer, in item order. It throws
 * InvalidOperationException as soon as an item's kind is not 2, or an item of kind 2 is not a
 * ColumnItem.
 */
using System;

internal sealed class ColumnSegmentFactory : SegmentFactoryBase
{
	protected override void CreateSegments()
	{
		Segments = new ItemBase[ItemContainer.GetItems().Count];
		for (int a = 0; a < ItemContainer.GetItems().Count; a++)
		{
			// Segments has one slot per item, so a single item of any other kind stops the whole
			// build.
			if (ItemContainer.GetItems()[a].GetKind() == 2)
			{
				ColumnItem b = ItemContainer.GetItems()[a] as ColumnItem;
				if (b == null)
				{
					throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844789689), ItemContainer.GetName()));
				}
				Segments[a] = new ColumnSegment(b, ItemContainer);
			}
			else
			{
				throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844789653), ItemContainer.GetName(), ItemContainer.GetItems()[a].GetKind()));
			}
		}
	}
}
