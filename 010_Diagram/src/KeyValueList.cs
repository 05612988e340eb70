/*
 * A labelled, ordered list of string key-value pairs. The backing list is created on first access,
 * so GetAllPairs never returns null, and duplicate keys are kept in insertion order.
 */
using System.Collections.Generic;

using Aspose.Diagram;

internal sealed class KeyValueList
{
	private List<PropertyEntry> pairs;

	private string label;

	public KeyValueList()
	{
	}

	public KeyValueList(string name)
	{
		label = name;
	}

	internal List<PropertyEntry> GetPairs()
	{
		if (pairs == null)
		{
			pairs = new List<PropertyEntry>();
		}
		return pairs;
	}

	public void AddPair(string key, string value)
	{
		PropertyEntry item = new PropertyEntry(key, value);
		GetPairs().Add(item);
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string name)
	{
		label = name;
	}

	public List<PropertyEntry> GetAllPairs()
	{
		return GetPairs();
	}
}
