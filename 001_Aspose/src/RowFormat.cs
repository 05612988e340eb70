/*
 * Mutable holder for a name, an index, an enabled flag and an owner, with a check that compares
 * the last three against given values. The parameterless constructor leaves all four at their
 * defaults.
 */
using System;

internal sealed class RowFormat
{
	private string name;
	private int index;
	private bool enabled;
	private PageBreakMode owner;

	internal RowFormat(bool enabled, int index, PageBreakMode owner)
	{
		this.index = index;
		this.enabled = enabled;
		this.owner = owner;
	}

	internal RowFormat()
	{
	}

	internal string GetName()
	{
		return name;
	}

	internal void SetName(string value)
	{
		name = value;
	}

	internal int GetIndex()
	{
		return index;
	}

	internal void SetIndex(int value)
	{
		index = value;
	}

	internal bool IsEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	internal PageBreakMode GetOwner()
	{
		return owner;
	}

	internal void SetOwner(PageBreakMode value)
	{
		owner = value;
	}

	/// <summary>
	/// The name plays no part here, and all three other values must match for the result to be
	/// true.
	/// </summary>
	internal bool MatchesSettings(bool enabled, int index, PageBreakMode owner)
	{
		if (enabled != this.enabled)
		{
			return false;
		}
		if (!index.Equals(this.index))
		{
			return false;
		}
		if (owner != this.owner)
		{
			return false;
		}
		return true;
	}
}
