/*
 * Holds a scale, an enabled flag and a list of ItemGroup2 entries; ToString joins each entry's
 * text in list order with no separator.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class ItemBatch
{
	private float scale;

	private bool enabled;

	private List<ItemGroup2> items = new List<ItemGroup2>();

	public float GetScale()
	{
		return scale;
	}

	public void SetScale(float value)
	{
		scale = value;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	/// <summary>
	/// Returns the list itself, so callers add to or remove from the batch directly.
	/// </summary>
	public List<ItemGroup2> GetItems()
	{
		return items;
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (ItemGroup2 item in GetItems())
		{
			stringBuilder.Append(item.ToString());
		}
		return stringBuilder.ToString();
	}
}
