/// <summary>
/// Holds three values, a display name, a description and a zwz source, each behind a plain getter
/// and setter that store whatever is passed, null included, without checks.
/// </summary>
internal sealed class ConfigEntry3
{
	private string displayName;

	private string description;

	private zwz source;

	public string GetDisplayName()
	{
		return displayName;
	}

	public void SetDisplayName(string value)
	{
		displayName = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public zwz GetSource()
	{
		return source;
	}

	public void SetSource(zwz value)
	{
		source = value;
	}
}
