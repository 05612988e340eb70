/*
 * Wraps a list of elements with ordered insertion, removal, and linear lookups that return the
 * first match or null. GetItems returns the live list, so changes made through it affect the
 * collection.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemCollection24
{
	private List<ElementBase8> items = new List<ElementBase8>();

	public ItemCollection24()
	{
	}

	public List<ElementBase8> GetItems()
	{
		return items;
	}

	public int GetCount()
	{
		return items.Count;
	}

	public void Add(ElementBase8 item)
	{
		items.Add(item);
	}

	public void InsertBefore(ElementBase8 item, ElementBase8 before)
	{
		// If before is not in the list, IndexOf gives -1 and Insert throws
		// ArgumentOutOfRangeException.
		items.Insert(items.IndexOf(before), item);
	}

	public ElementBase8 GetAt(int index)
	{
		return items[index];
	}

	public ElementBase8 FindByName(string name)
	{
		foreach (ElementBase8 item in items)
		{
			if (!(item.GetName4() == name))
				continue;

			return item;
		}

		return null;
	}

	public ElementBase8 FindById(string id)
	{
		foreach (ElementBase8 item in items)
		{
			// Compares against GetName, while FindByName compares against GetName4.
			if (!(item.GetName() == id))
				continue;

			return item;
		}

		return null;
	}

	public void Remove(ElementBase8 item)
	{
		items.Remove(item);
	}
}
