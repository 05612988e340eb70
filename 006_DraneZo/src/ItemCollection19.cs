using System.Collections.Generic;

#nullable enable

/// <summary>
/// Keeps a list of HeaderInfo3 items and a selected index that only this class can change.
/// </summary>
internal sealed class ItemCollection19
{
	private int selectedIndex;

	private readonly List<HeaderInfo3> items;

	internal int GetSelectedIndex()
	{
		ItemCollection19 collection = this;
		
		int result = collection.selectedIndex;
		return result;
	}

	private void SetSelectedIndex(int index)
	{
		selectedIndex = index;
	}

	/// <summary>
	/// Indexes the list directly, so an index outside 0 to Count-1 throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public HeaderInfo3 GetItem(int index)
	{
		ItemCollection19 collection = this;
		
		HeaderInfo3 result = collection.items[index];
		return result;
	}
}
