/// <summary>
/// Carries a key name and a cache flag. The constructor rejects a null name with
/// ArgumentNullException, and the setters are private, so outside code can only read what the
/// constructor set.
/// </summary>
internal sealed class HashRequest
{
	private string keyName;

	private bool useCache;

	internal HashRequest(string name, bool cache)
	{
		if (name == null)
		{
			throw new System.ArgumentNullException(StringDecoder2.GetString(1579552072));
		}
		SetKeyName(name);
		SetUseCache(cache);
	}

	internal string GetKeyName()
	{
		return keyName;
	}

	private void SetKeyName(string value)
	{
		keyName = value;
	}

	internal bool GetUseCache()
	{
		return useCache;
	}

	private void SetUseCache(bool value)
	{
		useCache = value;
	}
}
