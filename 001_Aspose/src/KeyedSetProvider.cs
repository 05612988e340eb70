/*
 * Answers symbol-table queries from the map that GetNameSource returns, and every query returns
 * null when that map is null. Names and Aliases split the map's identifiers by whether their
 * record's arlf() is true or false.
 */
using System.Collections.Generic;

internal abstract class KeyedSetProvider : ISymbolTable
{
	protected KeyedSetProvider()
	{
	}

	protected abstract OrderedKeyMap GetNameSource();

	/// <summary>
	/// Builds a new set on each call, holding the ausi() text of each identifier whose record's
	/// arlf() equals c.
	/// </summary>
	protected virtual ISet<string> CollectNames(bool c)
	{
		OrderedKeyMap orderedKeyMap = this.GetNameSource();
		if (orderedKeyMap == null)
		{
			return null;
		}
		HashSet<string> hashSet = new HashSet<string>();
		foreach (ObjectIdentifier identifier in orderedKeyMap.xxq())
		{
			if (orderedKeyMap.xxp(identifier).arlf() == c)
			{
				hashSet.Add(identifier.ausi());
			}
		}
		return hashSet;
	}

	public virtual ISet<string> Aliases()
	{
		return this.CollectNames(false);
	}

	public virtual ISet<string> Names()
	{
		return this.CollectNames(true);
	}

	public virtual CertificateRecord GetInfo(ObjectIdentifier c)
	{
		OrderedKeyMap orderedKeyMap = this.GetNameSource();
		if (orderedKeyMap == null)
		{
			return null;
		}
		return orderedKeyMap.xxp(c);
	}

	public virtual BinaryObject GetItems(ObjectIdentifier c)
	{
		OrderedKeyMap orderedKeyMap = this.GetNameSource();
		if (orderedKeyMap == null)
		{
			return null;
		}
		return orderedKeyMap.FindText(c);
	}

	public virtual BodyBlock Lookup(ObjectIdentifier c)
	{
		OrderedKeyMap orderedKeyMap = this.GetNameSource();
		if (orderedKeyMap == null)
		{
			return null;
		}
		return orderedKeyMap.FindData(c);
	}
}
