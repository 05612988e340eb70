/*
 * Forward cursor over a list of strings. ReadNext returns the item at the index and advances;
 * RemovePrevious deletes the last item read and steps back. Copy shares the same list, so a
 * removal through either cursor changes both.
 */
using System.Collections.Generic;

internal sealed class StringCursor
{
	private int index;

	private List<string> items;

	internal List<string> GetItems()
	{
		return items;
	}

	internal void SetItems(List<string> value)
	{
		items = value;
	}

	internal int GetCount()
	{
		if (GetItems() == null)
		{
			return 0;
		}
		return GetItems().Count;
	}

	internal void Initialize(List<string> list)
	{
		index = 0;
		SetItems(list);
	}

	internal void Initialize(List<string> list, int startIndex)
	{
		index = startIndex;
		SetItems(list);
	}

	internal string ReadNext()
	{
		// Returns null at the end; the items list must be set before this is called.
		if (index == GetItems().Count)
		{
			return null;
		}
		List<string> list = GetItems();
		string result = list[index];
		index++;
		return result;
	}

	internal void RemovePrevious()
	{
		// Example: index 3 removes item 2 and sets index to 2, so the next ReadNext returns what
		// was item 3.
		if (index != 0)
		{
			List<string> list = GetItems();
			int previous = index - 1;
			list.RemoveAt(previous);
			index = previous;
		}
	}

	internal StringCursor Copy()
	{
		StringCursor copy = new StringCursor
		{
			index = index
		};
		copy.SetItems(GetItems());
		return copy;
	}
}
