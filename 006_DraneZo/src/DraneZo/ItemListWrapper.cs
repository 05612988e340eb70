/*
 * Keeps the caller's list itself; GetItems copies it to a new array on each call.
 */
using System.Collections.Generic;

namespace DraneZo;

internal sealed class ItemListWrapper
{
	private readonly List<knd> items;

	internal ItemListWrapper(List<knd> block_infos)
	{
		items = block_infos;
	}

	internal knd[] GetItems()
	{
		return this.items.ToArray();
	}
}
