/*
 * Holds a source container, an optional name and alias, and an ordered list of layout nodes that
 * can be added, counted, indexed and searched by reference.
 */
using System.Collections.Generic;
internal sealed class SourceItemList : MetadataCollection
{
	private Container3 source;

	private string name;

	private string alias;

	private List<LayoutNode9> items = new List<LayoutNode9>();

	public SourceItemList(Container3 source)
	{
		SetSource(source);
	}

	public Container3 GetSource()
	{
		return source;
	}

	public void SetSource(Container3 value)
	{
		source = value;
	}

	public void Add(LayoutNode9 item)
	{
		items.Add(item);
	}

	public int GetCount()
	{
		return items.Count;
	}

	public LayoutNode9 GetItem(int index)
	{
		// Indexes straight into the list, so an out-of-range index throws
		// ArgumentOutOfRangeException.
		return items[index];
	}

	/// <summary>
	/// Compares by reference against every item, and returns false when the list is empty.
	/// </summary>
	public bool Contains(LayoutNode9 item)
	{
		return items.Exists(x => (object)item == (object)x);
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		// A lone dash means unset: SetName("-") stores null, so GetName then returns null rather
		// than the dash.
		if ("-" == value)
		{
			name = null;
		}
		else
		{
			name = value;
		}
	}

	public string GetAlias()
	{
		return alias;
	}

	public void SetAlias(string value)
	{
		// Follows the same dash-means-null rule as the name.
		if ("-" == value)
		{
			alias = null;
		}
		else
		{
			alias = value;
		}
	}
}
