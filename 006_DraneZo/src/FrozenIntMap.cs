/*
 * Dictionary used as a set of integers, where each key maps to itself, plus a frozen flag that
 * Freeze sets and Unfreeze clears.
 */
using System.Collections.Generic;

internal sealed class FrozenIntMap : Dictionary<int, int>
{
	private bool frozen;

	public void AddKey(int key)
	{
		// Dictionary.Add throws ArgumentException when the key is already present.
		base.Add(key, key);
	}

	public bool HasKey(int item)
	{
		return base.ContainsKey(item);
	}

	public int GetKeyCount()
	{
		return base.Keys.Count;
	}

	public bool GetFrozen()
	{
		return this.frozen;
	}

	internal void Unfreeze()
	{
		this.frozen = false;
	}

	internal void Freeze()
	{
		this.frozen = true;
	}
}
