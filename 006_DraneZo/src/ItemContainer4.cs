/*
 * Holds a replaceable list of config records, starting empty. SetItems stores the caller's list
 * reference itself.
 */
using System.Collections.Generic;

internal sealed class ItemContainer4
{
	private IList<ConfigRecord2> items = new List<ConfigRecord2>();

	public IList<ConfigRecord2> GetItems()
	{
		return items;
	}

	public void SetItems(IList<ConfigRecord2> value)
	{
		items = value;
	}
}
