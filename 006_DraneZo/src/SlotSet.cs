/*
 * Stores five CounterHolder values behind getters and setters and exposes them as named
 * configuration entries. GetTablesA returns an empty array. On each call, GetTablesB builds five
 * ConfigNode2 entries in slot order and passes unset slots in as null.
 */
using System.Collections.Generic;

internal sealed class SlotSet : IGlyphTables
{
	private CounterHolder firstSlot;

	private CounterHolder secondSlot;

	private CounterHolder thirdSlot;

	private CounterHolder fourthSlot;

	private CounterHolder fifthSlot;

	internal CounterHolder GetFirstSlot()
	{
		return firstSlot;
	}

	internal void SetFirstSlot(CounterHolder value)
	{
		firstSlot = value;
	}

	internal CounterHolder GetSecondSlot()
	{
		return secondSlot;
	}

	internal void SetSecondSlot(CounterHolder value)
	{
		secondSlot = value;
	}

	internal CounterHolder GetThirdSlot()
	{
		return thirdSlot;
	}

	internal void SetThirdSlot(CounterHolder value)
	{
		thirdSlot = value;
	}

	internal CounterHolder GetFourthSlot()
	{
		return fourthSlot;
	}

	internal void SetFourthSlot(CounterHolder value)
	{
		fourthSlot = value;
	}

	internal CounterHolder GetFifthSlot()
	{
		return fifthSlot;
	}

	internal void SetFifthSlot(CounterHolder value)
	{
		fifthSlot = value;
	}

	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[0];
	}

	public ConfigNode2[] GetTablesB()
	{
		List<ConfigNode2> list = new List<ConfigNode2>();
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580719097), firstSlot));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580718878), secondSlot));
		// The third and fourth entries use the two-name ConfigNode2 constructor and share the same
		// first name, so only their second name tells them apart.
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580716327), StringDecoder2.GetString(1580719090), thirdSlot));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580716327), StringDecoder2.GetString(1580697201), fourthSlot));
		list.Add(new ConfigNode2(StringDecoder2.GetString(1580718986), StringDecoder2.GetString(1580719004), fifthSlot));
		return list.ToArray();
	}
}
