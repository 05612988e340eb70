/*
 * Gets the base list and calls fnup(this) on each item before returning it, so every returned item
 * has been handed this list.
 */
using System.Collections.Generic;

internal sealed class OwnedItemList : voi
{
	private voi owner;

	public voi Owner()
	{
		return this.owner;
	}

	public void SetOwner(voi value)
	{
		this.owner = value;
	}

	public override List<uwe> __n8e3905ec782047d0050df6c9()
	{
		List<uwe> list = base.__n8e3905ec782047d0050df6c9();
		foreach (uwe item in list)
		{
			item.fnup(this);
		}
		return list;
	}
}
