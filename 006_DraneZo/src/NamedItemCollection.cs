/*
 * Keyed list of LookupPair items whose key comes from fuig(). The constructor adds items in order,
 * and a repeated key throws ArgumentException.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

internal sealed class NamedItemCollection : KeyedCollection<string, LookupPair>
{
	public NamedItemCollection(IEnumerable<LookupPair> items)
	{
		foreach (LookupPair item in items)
		{
			Add(item);
		}
	}

	protected override string GetKeyForItem(LookupPair item)
	{
		return item.fuig();
	}

	/// <summary>
	/// Matches by key only, so a different item with an equal key also counts as contained.
	/// </summary>
	public bool ContainsItem(LookupPair item)
	{
		return Contains(GetKeyForItem(item));
	}
}
