/*
 * Serializable pair of a name and an ItemBase3 target, set by the constructor and changeable later
 * through setters.
 */
using System;

[Serializable]
internal sealed class NamedTarget
{
	private string name;

	private ItemBase3 target;

	public NamedTarget(string name, ItemBase3 target)
	{
		SetName(name);
		SetTarget(target);
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public ItemBase3 GetTarget()
	{
		return target;
	}

	public void SetTarget(ItemBase3 value)
	{
		target = value;
	}
}
