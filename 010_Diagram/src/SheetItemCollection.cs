/*
 * Holds ColorSettings items and gives each added item one shared parent context, an
 * ItemCollectionInfo named from GetItemName and linked to the context passed at construction.
 */
using Aspose.Diagram;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class SheetItemCollection : Collection<ColorSettings>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ParentContext itemInfo;

	internal SheetItemCollection(ParentContext parent)
	{
		this.itemInfo = new SheetItemCollection.ItemCollectionInfo(this, parent);
	}

	internal ParentContext GetItemInfo()
	{
		return this.itemInfo;
	}

	internal string GetItemName()
	{
		return StringTable.GetString2(-231423893);
	}

	public int AppendItem(ColorSettings item)
	{
		// The parent is set before insertion; the returned index is the new count minus one, so 0
		// for the first item.
		item.ParentNode().SetParent(this.GetItemInfo());
		base.InnerList.Add(item);
		int num = base.InnerList.Count - 1;
		return num;
	}

	public void RemoveItem(ColorSettings item)
	{
		// The removed item keeps its parent link.
		base.InnerList.Remove(item);
	}

	internal sealed class ItemCollectionInfo : ParentContext
	{
		private SheetItemCollection owner;

		internal ItemCollectionInfo(SheetItemCollection collection, ParentContext parent) : base(collection.GetItemName(), parent)
		{
			this.owner = collection;
		}

		internal ItemCollectionInfo(SheetItemCollection collection) : this(collection, null)
		{
		}
	}
}
