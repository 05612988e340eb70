/*
 * Keeps two source values and a list of named references, and turns them into descriptor arrays.
 * BuildEntries pairs each source with its own fixed label. BuildLinkEntries makes one descriptor
 * per list item, and every item gets the same label. The list is exposed directly, so callers fill
 * it before building.
 */
using System.Collections.Generic;

internal sealed class ConfigurationNode : IResources
{
	private BoolFlagValue firstSource;

	private CounterValue2 secondSource;

	private List<NamedReference4> items = new List<NamedReference4>();

	public ConfigurationNode()
	{
	}

	public List<NamedReference4> GetItems()
	{
		// Returns the live list, not a copy, so any change a caller makes shows up in later
		// BuildLinkEntries calls.
		List<NamedReference4> result = items;
		return result;
	}

	public BoolFlagValue GetFirstSource()
	{
		BoolFlagValue result = firstSource;
		return result;
	}

	public void SetFirstSource(BoolFlagValue value)
	{
		firstSource = value;
	}

	public CounterValue2 GetSecondSource()
	{
		CounterValue2 result = secondSource;
		return result;
	}

	public void SetSecondSource(CounterValue2 value)
	{
		secondSource = value;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		List<ItemDescriptor2> list = new List<ItemDescriptor2>();
		// Both entries are added even when a source was never set, so the array always has length
		// two.
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718240), firstSource));
		list.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718927), secondSource));
		return list.ToArray();
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		List<ItemDescriptor4> list = new List<ItemDescriptor4>();
		foreach (NamedReference4 item in GetItems())
		{
			list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718915), item));
		}
		return list.ToArray();
	}
}
