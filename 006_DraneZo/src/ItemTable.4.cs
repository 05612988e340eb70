/*
 * Item entries array paired with a dictionary from names to int positions.
 */
using System.Collections.Generic;

internal sealed class ItemTable
{
	public IItemEntry[] Entries;

	public Dictionary<string, int> IndexByName;
}
