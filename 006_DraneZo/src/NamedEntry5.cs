/// <summary>
/// Pairs a fixed key with an element collection that starts empty in the constructor and is handed
/// out for callers to fill.
/// </summary>
internal sealed class NamedEntry5
{
	private readonly string key;

	private ElementCollection4 data;

	public NamedEntry5(string key)
	{
		this.key = key;
		data = new ElementCollection4();
	}

	public string GetKey()
	{
		return key;
	}

	public ElementCollection4 GetData()
	{
		return data;
	}
}
