/*
 * Walks the entries of one collection, group by group, and builds one LineLayout3 per group
 * visited. The same item collection is restarted from index 0 for each new group. AddEntry pairs
 * the current item with an element and adds the pair to the current group's line.
 */
using System.Collections.Generic;
using System.Linq;
internal sealed class LayoutCursor
{
	private EntryCollection3 groups;

	private int groupIndex;

	private EntryCollection3 items;

	private int itemIndex;

	private List<LineLayout3> lines = new List<LineLayout3>();

	private LineLayout3 currentLine;

	internal LayoutCursor(CatalogSource source)
	{
		groups = source.FindEntries(string.Format(StringTable5.Lookup(-844423513), StringTable5.Lookup(-844424324)));
		items = source.FindEntries(string.Format(StringTable5.Lookup(-843619662), StringTable5.Lookup(-844425072)));
		// The first group's line always exists, with layout index 0.
		currentLine = new LineLayout3((DescriptorProvider)(object)groups.GetAt(groupIndex));
		currentLine.SetLayoutIndex(0);
		lines.Add(currentLine);
	}

	internal LayoutMetrics CurrentItem()
	{
		return (LayoutMetrics)(object)items.GetAt(itemIndex);
	}

	internal bool MoveNext()
	{
		itemIndex++;
		if (itemIndex >= items.GetCount())
		{
			// When the items run out, the cursor moves to the next group, resets itemIndex to 0
			// and starts a new line.
			if (groupIndex < groups.GetCount() - 1)
			{
				groupIndex++;
				itemIndex = 0;
				currentLine = new LineLayout3((DescriptorProvider)(object)groups.GetAt(groupIndex));
				currentLine.SetLayoutIndex(groupIndex);
				lines.Add(currentLine);
				return true;
			}
			// On the last group, itemIndex goes back to the last valid item, so CurrentItem still
			// works after MoveNext returns false.
			itemIndex--;
			return false;
		}
		return true;
	}

	internal void AddEntry(LayoutElement2 element)
	{
		List<FormatEntry> runs = currentLine.GetRuns();
		runs.Add(new FormatEntry(CurrentItem(), element));
	}

	/// <summary>
	/// Returns a copy holding one line per group reached so far.
	/// </summary>
	internal LineLayout3[] ToGroupArray()
	{
		return lines.ToArray();
	}
}
