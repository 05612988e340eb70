/// <summary>
/// Holds a single on/off flag, set from a bool or from an int where only 1 means on. It reports the
/// flag as one name/value sheet entry whose value is one of two table strings.
/// </summary>
internal sealed class BoolSetting : IStyleCatalog, IValueHolder
{
	private bool enabled;

	internal BoolSetting(int type)
	{
		enabled = type == 1;
	}

	internal BoolSetting(bool type)
	{
		enabled = type;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[1]
		{
			new NameValuePair2(StringTable5.Lookup(-844727135), GetValueText())
		};
	}

	public ChildNode2[] GetRules()
	{
		return new ChildNode2[0];
	}

	public string GetValueText()
	{
		if (enabled)
		{
			return StringTable5.Lookup(-844724927);
		}
		return StringTable5.Lookup(-844725061);
	}
}
