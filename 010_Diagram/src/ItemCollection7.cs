/*
 * Keeps PositionedNode items in a list and gives them one shared ParentContext view, which the
 * constructor builds from the given parent. AddItem points each item's parent at that view before
 * appending it and returns its new index. FindById scans the list in order for an item whose Top()
 * equals the id.
 */
using System.Diagnostics;
using Aspose.Diagram;

internal sealed class ItemCollection7 : Collection<PositionedNode>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ParentContext m_View;

	internal ItemCollection7(ParentContext parent)
	{
		this.m_View = new ItemCollectionView(this, parent);
	}

	internal ParentContext GetView()
	{
		return this.m_View;
	}

	internal string GetElementName()
	{
		return XMLNodeStrings.NODE_ITEM_COLLECTION;
	}

	public int AddItem(PositionedNode item)
	{
		item.Inner().SetParent(this.GetView());
		this.InnerList.Add(item);
		// The item was just appended, so its index is Count - 1. For example, the third item added
		// returns 2.
		int index = this.InnerList.Count - 1;
		return index;
	}

	public void RemoveItem(PositionedNode item)
	{
		this.InnerList.Remove(item);
	}

	public PositionedNode FindById(int id)
	{
		foreach (PositionedNode item in this.InnerList)
		{
			// The first match in insertion order wins. If nothing matches, the loop ends and null
			// is returned.
			if (item.Top() == id)
			{
				return item;
			}
		}
		return null;
	}

	internal sealed class ItemCollectionView : ParentContext
	{
		private ItemCollection7 m_Owner;

		internal ItemCollectionView(ItemCollection7 owner, ParentContext parent) : base(owner.GetElementName(), parent)
		{
			this.m_Owner = owner;
		}

		internal ItemCollectionView(ItemCollection7 owner) : this(owner, null)
		{
		}
	}
}
