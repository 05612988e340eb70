/// <summary>
/// Named file entry holding a DxfTable that callers read with GetValue and replace with SetValue.
/// </summary>
internal sealed class ConfigurationItem : FileNameBase
{
	private DxfTable table;

	/// <summary>
	/// Private, so outside code gets instances only from CreateDefault, which pairs a fixed name
	/// with a default table.
	/// </summary>
	private ConfigurationItem(string name, DxfTable value)
		: base(name, StringTable.GetString2(-231450172), true)
	{
		table = value;
	}

	public static ConfigurationItem CreateDefault()
	{
		return new ConfigurationItem(StringTable.GetString2(-231449963), DxfTable.CreateDefault());
	}

	internal DxfTable GetValue()
	{
		return table;
	}

	internal void SetValue(DxfTable value)
	{
		table = value;
	}
}
