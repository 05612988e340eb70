/*
 * Groups four separate lists of Color2 items with two boolean flags. Each list is created on first
 * request, and the same instance is returned afterwards, so callers add to and read from the
 * shared list directly instead of replacing it. The flags start false and are plain stored values.
 */
using System.Collections.Generic;

internal sealed class ElementCollections
{
	/// <summary>
	/// Because the list is created lazily, an untouched list costs nothing and this getter never
	/// returns null.
	/// </summary>
	internal List<ColorTypes.Color2> GetPrimaryList()
	{
		if (this.primaryList == null)
		{
			this.primaryList = new List<ColorTypes.Color2>();
		}
		return this.primaryList;
	}

	internal List<ColorTypes.Color2> GetSecondaryList()
	{
		if (this.secondaryList == null)
		{
			this.secondaryList = new List<ColorTypes.Color2>();
		}
		return this.secondaryList;
	}

	internal List<ColorTypes.Color2> GetTertiaryList()
	{
		if (this.tertiaryList == null)
		{
			this.tertiaryList = new List<ColorTypes.Color2>();
		}
		return this.tertiaryList;
	}

	internal List<ColorTypes.Color2> GetQuaternaryList()
	{
		if (this.quaternaryList == null)
		{
			this.quaternaryList = new List<ColorTypes.Color2>();
		}
		return this.quaternaryList;
	}

	internal bool IsEnabled()
	{
		return this.enabled;
	}

	internal void SetEnabled(bool flag)
	{
		this.enabled = flag;
	}

	internal bool IsHidden()
	{
		return this.hidden;
	}

	internal void SetHidden(bool flag)
	{
		this.hidden = flag;
	}

	private List<ColorTypes.Color2> primaryList;

	private List<ColorTypes.Color2> secondaryList;

	private List<ColorTypes.Color2> tertiaryList;

	private List<ColorTypes.Color2> quaternaryList;

	private bool enabled;

	private bool hidden;
}
