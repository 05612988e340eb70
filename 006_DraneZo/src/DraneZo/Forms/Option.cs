/*
 * Presents one choice-field option as a thin wrapper. Every property forwards directly to its
 * OptionEntry, so changes take effect in the entry, and the wrapper keeps no state of its own.
 */
namespace DraneZo.Forms;

public sealed class Option
{
	internal OptionEntry optionData;

	public string Value
	{
		get
		{
			return optionData.GetValue();
		}
		set
		{
			optionData.SetValue(value);
		}
	}

	public string Name
	{
		get
		{
			return optionData.GetName();
		}
		set
		{
			optionData.SetName(value);
		}
	}

	public bool Selected
	{
		get
		{
			return optionData.IsSelected();
		}
		set
		{
			optionData.SetSelected(value);
		}
	}

	/// <summary>
	/// Read-only, because the position comes from the entry.
	/// </summary>
	public int Index => optionData.GetIndex();

	internal Option(OptionEntry data)
	{
		optionData = data;
	}

	internal bool IsExportable()
	{
		return optionData.CanExport();
	}
}
