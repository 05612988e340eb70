/*
 * Binds each item to an owner while it is in the list: adding sets cbct to the owner and calls
 * cbcw(true), and removing undoes that.
 */
using System;

internal class OwnedItemList<T0> : NamedItemList<T0> where T0 : OwnableItem
{
	private readonly OwnableItem owner;

	/// <summary>
	/// Keys default to case-insensitive ordinal matching.
	/// </summary>
	public OwnedItemList(OwnableItem owner)
		: this(owner, StringComparison.OrdinalIgnoreCase)
	{
	}

	public OwnedItemList(OwnableItem owner, StringComparison comparison)
		: base(comparison)
	{
		this.owner = owner;
	}

	protected OwnableItem GetOwner()
	{
		return owner;
	}

	protected override void OnItemAdded(T0 item)
	{
		item.cbct = owner;
		item.cbcw(true);
	}

	protected override void OnItemRemoved(T0 item)
	{
		item.cbct = item.ajwc();
		item.cbcw(false);
	}
}
