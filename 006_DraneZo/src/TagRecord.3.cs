/// <summary>
/// Mutable record pairing a long timestamp with a string label, each set and read through plain
/// methods.
/// </summary>
internal sealed class TagRecord
{
	private long timestamp;

	private string label;

	public long GetTimestamp()
	{
		return this.timestamp;
	}

	public void SetTimestamp(long value)
	{
		this.timestamp = value;
	}

	public string GetLabel()
	{
		return this.label;
	}

	public void SetLabel(string value)
	{
		this.label = value;
	}
}
