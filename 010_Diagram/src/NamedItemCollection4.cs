/*
 * Holds PropertyNode items for one owner TreeNode2 in CollectionBase's list, with linear lookups
 * by qualified name or local name, and removal by item, by name or by the nameIsDefault flag. Only
 * AddOwned sets the added item's Parent to the owner.
 */
using System;
using System.Collections;

internal sealed class NamedItemCollection4 : CollectionBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private TreeNode2 owner = null;
	public NamedItemCollection4(TreeNode2 owner, int capacity) 
	{
		this.owner = owner;
		Capacity = capacity;
	}
	public void Add(PropertyNode item)
	{
		this.InnerList.Add(item);
	}
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	public PropertyNode this[int index]
	{
		get
		{
			return ((PropertyNode)this.InnerList[index]);
		}
	}
	/// <summary>
	/// Returns the first match in list order, or null.
	/// </summary>
	public PropertyNode FindByName(string name)
	{
		for (int index = 0; index < this.Count; index++)
		{
			PropertyNode node = this[index];
			if (node.GetQualifiedName() == name)
			{
				return node;
			}
		}
		return null;
	}
	public PropertyNode FindByKey(string localName, string namespaceUri)
	{
		for (int index = 0; index < this.Count; index++)
		{
			PropertyNode node = this[index];
			if (node.LocalName == localName)
			{
				return node;
			}
		}
		return null;
	}
	public PropertyNode AddOwned(PropertyNode item)
	{
		this.InnerList.Add(item);
		item.Parent = owner;
		return item;
	}
	/// <summary>
	/// Walks backwards so each RemoveAt shifts only items already checked.
	/// </summary>
	public void RemoveHidden()
	{
		for (int index = this.Count - 1; index >= 0; index--)
		{
			if (this[index].nameIsDefault)
			{
				this.RemoveAt(index);
			}
		}
	}
	/// <summary>
	/// For an item not in the list, IndexOf gives -1 and RemoveAt(-1) throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void Remove(PropertyNode item)
	{
		int index = this.List.IndexOf(item);
		this.RemoveAt(index);
	}
	/// <summary>
	/// Removes only the first item with that name.
	/// </summary>
	public void RemoveByName(string name)
	{
		for (int index = 0; index < this.List.Count; index++)
		{
			if (this[index].GetQualifiedName() == name)
			{
				this.RemoveAt(index);
				return;
			}
		}
	}
}
