/*
 * Holds a primary and a secondary CounterValue2 plus a list of TextContainer2 items, and turns
 * them into descriptor arrays. BuildEntries yields a single entry for the secondary value.
 * BuildLinkEntries yields the primary value first, then one entry per item in list order, all
 * under the same key.
 */
using System.Collections.Generic;

internal sealed class LayoutBlock2 : IResources
{
	private CounterValue2 primary = null;

	private CounterValue2 secondary = null;

	private List<TextContainer2> items = new List<TextContainer2>();

	public CounterValue2 Primary()
	{
		return primary;
	}

	public void Primary(CounterValue2 a)
	{
		primary = a;
	}

	public CounterValue2 Secondary()
	{
		return secondary;
	}

	public void Secondary(CounterValue2 a)
	{
		secondary = a;
	}

	public List<TextContainer2> Items()
	{
		return items;
	}

	/// <summary>
	/// Replaces the list reference. Items() hands back that same list, so edits made through it
	/// appear in the next BuildLinkEntries.
	/// </summary>
	public void Items(List<TextContainer2> a)
	{
		items = a;
	}

	public ItemDescriptor2[] BuildEntries()
	{
		return new List<ItemDescriptor2>
		{
			new ItemDescriptor2(StringDecoder2.GetString(1580672442), (IIdentified2)secondary)
		}.ToArray();
	}

	public ItemDescriptor4[] BuildLinkEntries()
	{
		List<ItemDescriptor4> list = new List<ItemDescriptor4>();
		list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580717804), (IResources)primary));
		foreach (TextContainer2 item in items)
		{
			list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580718884), (IResources)item));
		}
		return list.ToArray();
	}
}
