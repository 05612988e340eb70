/*
 * Tracks a position in a list of sbe items, together with an owning StepSequence, a FontFile2
 * context, enabled, dirty and hidden flags, and start and end positions. The constructor registers
 * the new cursor with its parent through Apply, then Reset stores the context and clears the dirty
 * flag, the hidden flag and both positions. SetItems passes the cursor to each item through euxm
 * before it stores the list.
 */
using System.Collections.Generic;

internal sealed class ItemCursor
{
	private string name;

	private List<sbe> items;

	private StepSequence owner;

	private int index;

	private bool enabled;

	private bool dirty;

	private FontFile2 context;

	private bool hidden;

	private ushort startPosition;

	private ushort endPosition;

	private imr cache = new imr();

	private zdz handler;

	internal zdz GetHandler()
	{
		return handler;
	}

	internal void SetHandler(zdz value)
	{
		handler = value;
	}

	internal imr GetCache()
	{
		return cache;
	}

	public void SetItems(List<sbe> value)
	{
		// Each item is linked to this cursor before the new list replaces the old one. The list is
		// kept by reference, not copied.
		foreach (sbe item in value)
		{
			item.euxm(this);
		}
		items = value;
	}

	public FontFile2 GetContext()
	{
		return context;
	}

	internal ushort GetStartPosition()
	{
		return startPosition;
	}

	internal void SetStartPosition(ushort value)
	{
		startPosition = value;
	}

	internal ushort GetEndPosition()
	{
		return endPosition;
	}

	internal void SetEndPosition(ushort value)
	{
		endPosition = value;
	}

	internal bool IsHidden()
	{
		return hidden;
	}

	internal void SetHidden(bool value)
	{
		hidden = value;
	}

	public void SetOwner(StepSequence value)
	{
		owner = value;
	}

	public sbe GetCurrentItem()
	{
		// No bounds check is made here: items must be set and index must lie within it, or the
		// list access throws.
		return items[index];
	}

	public sbe[] GetItems()
	{
		// Returns a new array, so changes to it do not affect the cursor's list.
		return items.ToArray();
	}

	public int GetIndex()
	{
		return index;
	}

	public void SetIndex(int value)
	{
		index = value;
	}

	public StepSequence GetOwner()
	{
		return owner;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	internal bool IsDirty()
	{
		return dirty;
	}

	internal void SetDirty(bool value)
	{
		dirty = value;
	}

	public string GetName()
	{
		return name;
	}

	public ItemCursor(string sourceName, FontFile2 rating, StepSequence parentFrame, bool forceWhiteBackground)
	{
		name = sourceName;
		owner = parentFrame;
		// Apply runs before enabled and the context are set, so at that point it sees them at
		// their default values.
		parentFrame.Apply(this);
		enabled = forceWhiteBackground;
		Reset(rating);
	}

	private void Reset(FontFile2 root)
	{
		context = root;
		dirty = false;
		SetHidden(false);
		SetStartPosition(0);
		SetEndPosition(0);
	}
}
