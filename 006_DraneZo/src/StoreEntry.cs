using System.Collections.Generic;

internal sealed class StoreEntry : CacheNode
{
	/// <summary>
	/// Returns value unchanged; only handler state changes.
	/// </summary>
	internal override string ResolveValue(string key, string value)
	{
		GetPrimaryHandler().SetActive(value: true);
		GetSecondaryHandler().Flush();
		GetPrimaryHandler().Commit();
		return value;
	}

	internal override string RemoveEntry(string key)
	{
		GetPrimaryHandler().Reset();
		GetPrimaryHandler().SetActive(value: false);
		return null;
	}

	internal override void Register(Dictionary<string, CacheNode> entries)
	{
		// Dictionary.Add throws if this key is already present, so register only once.
		entries.Add(StringTable.GetString(-293228970), this);
	}
}
