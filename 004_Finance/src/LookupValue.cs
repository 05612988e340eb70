/// <summary>
/// Key lookup that ignores the key and always returns the integer given at construction.
/// </summary>
internal sealed class LookupValue : IKeyLookup
{
	private int value;

	internal LookupValue(int result)
	{
		value = result;
	}

	public int Lookup(string key)
	{
		return value;
	}
}
