/// <summary>
/// Holds a key, a display name and a location, plus an enabled flag, none of which can change after
/// construction. Each of the three strings goes through DataConversionHelper.RequireNonEmpty before
/// any field is assigned. The getters return the stored values.
/// </summary>
internal sealed class NamedResourceInfo
{
	private readonly string m_key;
	private readonly string m_displayName;
	private readonly string m_location;
	private readonly bool m_enabled;

	public NamedResourceInfo(string key, string displayName, string location, bool enabled)
	{
		DataConversionHelper.RequireNonEmpty(key, StringTable.GetString2(-231419561));
		DataConversionHelper.RequireNonEmpty(displayName, StringTable.GetString2(-231458647));
		DataConversionHelper.RequireNonEmpty(location, StringTable.GetString2(-231430575));
		m_key = key;
		m_location = location;
		m_displayName = displayName;
		m_enabled = enabled;
	}

	public string GetKey()
	{
		return m_key;
	}

	public string GetDisplayName()
	{
		return m_displayName;
	}

	public string GetLocation()
	{
		return m_location;
	}

	public bool IsEnabled()
	{
		return m_enabled;
	}
}
