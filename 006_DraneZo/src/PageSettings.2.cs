/// <summary>
/// Stores a page's title, timestamp, length and a bev configuration as plain get/set fields. The
/// constructor creates a fresh bev, so GetConfig is non-null until SetConfig replaces it.
/// </summary>
internal sealed class PageSettings
{
	private string? title;

	private long timestamp;

	private bev? config;

	private long length;

	public PageSettings()
	{
		config = new bev();
	}

	public long GetTimestamp()
	{
		return timestamp;
	}

	public void SetTimestamp(long value)
	{
		timestamp = value;
	}

	public string? GetTitle()
	{
		return title;
	}

	public void SetTitle(string? value)
	{
		title = value;
	}

	public bev? GetConfig()
	{
		return config;
	}

	public void SetConfig(bev value)
	{
		config = value;
	}

	public long GetLength()
	{
		return length;
	}

	public void SetLength(long value)
	{
		length = value;
	}
}
