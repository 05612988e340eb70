/*
 * Ordered list of EntryCollection4 entries with an optional owning configuration collection.
 * Entries are added from a BuildContext and read back by index or by enumeration. ToString shows
 * the owner's title, or a fallback text when no owner is set.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ItemCollection18 : IEnumerable<EntryCollection4>
{
	private readonly List<EntryCollection4> list;

	private XmlConfigCollection rootParser;

	/// <summary>
	/// This constructor leaves the owner null, and ToString then uses the fallback text.
	/// </summary>
	internal ItemCollection18()
	{
		list = new List<EntryCollection4>();
	}

	internal ItemCollection18(RootConfigCollection root)
	{
		SetOwner(root);
		list = new List<EntryCollection4>();
	}

	public XmlConfigCollection GetOwner()
	{
		return rootParser;
	}

	private void SetOwner(XmlConfigCollection value)
	{
		rootParser = value;
	}

	/// <summary>
	/// Returns the live list rather than a copy, so changes made through it show up in the indexer
	/// and in enumeration.
	/// </summary>
	public List<EntryCollection4> GetItems()
	{
		return list;
	}

	internal void Add(BuildContext context)
	{
		list.Add(new EntryCollection4(context));
	}

	/// <summary>
	/// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from List.
	/// </summary>
	public EntryCollection4 this[int i]
	{
		get
		{
			return list[i];
		}
	}

	public IEnumerator<EntryCollection4> GetEnumerator()
	{
		return list.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	public override string ToString()
	{
		string prefix = StringTable5.Lookup(-844209435);
		string title;
		if (GetOwner() != null)
		{
			title = GetOwner().GetTitle();
		}
		else
		{
			title = StringTable5.Lookup(-844209430);
		}
		return prefix + title + StringTable5.Lookup(-844753667);
	}
}
