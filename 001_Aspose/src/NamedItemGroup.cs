/*
 * Holds a mutable group name and a list of ChartBook items. SetItems replaces the list itself, and
 * AddItem appends to whichever list is current.
 */
using System.Collections.Generic;

internal sealed class NamedItemGroup
{
	private string groupName;

	private List<ChartBook> items;

	public NamedItemGroup(string c)
	{
		groupName = c;
		items = new List<ChartBook>();
	}

	public string GetGroupName()
	{
		return groupName;
	}

	public void SetGroupName(string c)
	{
		groupName = c;
	}

	public List<ChartBook> GetItems()
	{
		return items;
	}

	public void SetItems(List<ChartBook> c)
	{
		items = c;
	}

	public void AddItem(ChartBook c)
	{
		items.Add(c);
	}
}
