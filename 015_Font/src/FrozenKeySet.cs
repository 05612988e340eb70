/*
 * Uses a dictionary mapping each int key to itself as a set, plus a frozen flag toggled by Freeze
 * and Unfreeze.
 */
using System.Collections.Generic;

internal sealed class FrozenKeySet : Dictionary<int, int>
{
	private bool frozen;

	public void AddKey(int key)
	{
		// A duplicate key throws ArgumentException, as Dictionary.Add does.
		Add(key, key);
	}

	public bool HasKey(int key)
	{
		return ContainsKey(key);
	}

	public int CountKeys()
	{
		return Keys.Count;
	}

	public bool IsFrozen()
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
