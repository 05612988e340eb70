/*
 * Exposes four numeric settings as floats, each read from the base class's setting store by its
 * own key and cast to float. The label used for the class's name is also shared by GetName, and
 * the class declares the default type name as its single requirement.
 */
#pragma warning disable

internal sealed class NumericSettings : SettingBase
{
	public NumericSettings()
	{}

	internal override ObjectBase CreateInstance()
	{
		return new NumericSettings();
	}

	internal static string GetLabel()
	{
		return StringTable2.GetString(936649709);
	}

	public float ReadScale()
	{
		float value = (float) GetSetting(StringTable2.GetString(936991723)).ToNumber();

		return value;
	}

	public float ReadOffset()
	{
		float value = (float) GetSetting(StringTable2.GetString(936991737)).ToNumber();

		return value;
	}

	public float ReadRatio()
	{
		float value = (float) GetSetting(StringTable2.GetString(936991625)).ToNumber();

		return value;
	}

	public float ReadLimit()
	{
		float value = (float) GetSetting(StringTable2.GetString(936991640)).ToNumber();

		return value;
	}

	internal override string GetName()
	{
		return GetLabel();
	}

	/// <summary>
	/// Exactly one required name is listed: the default type name.
	/// </summary>
	internal override string[] GetRequiredNames()
	{
		return new string[]{TypeNames.GetDefault()};
	}
}
