/*
 * A plain mutable record that holds a header offset, a scale, a layout colour value and a list of
 * bounds items.
 */
using System.Collections.Generic;

internal sealed class ConfigRecord2
{
	private Offset2D header;

	private float scale;

	private ColorValue8 layout;

	private List<BoundsBase> items;

	public ConfigRecord2()
	{
		Initialize();
	}

	private void Initialize()
	{
		items = new List<BoundsBase>();
	}

	public Offset2D GetHeader()
	{
		return header;
	}

	public void SetHeader( Offset2D value )
	{
		header = value;
	}

	public float GetScale()
	{
		return scale;
	}

	public void SetScale( float value )
	{
		scale = value;
	}

	public ColorValue8 GetLayout()
	{
		return layout;
	}

	public void SetLayout( ColorValue8 value )
	{
		layout = value;
	}

	/// <summary>
	/// Returns the record's own list, so changes made through it change the record.
	/// </summary>
	public IList<BoundsBase> GetItems()
	{
		return items;
	}

	/// <summary>
	/// Copies the entries into the existing list rather than keeping value. A null value throws
	/// after the list has already been cleared.
	/// </summary>
	public void SetItems( IList<BoundsBase> value )
	{
		items.Clear();

		foreach (var item in value)
		{
			items.Add(item);
		}
	}
}
