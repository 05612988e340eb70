/*
 * A content item that names a destination and carries a remote flag. It compares equal to another
 * item by exact name and flag, and writes itself as an element whose attributes are collected in
 * an ItemList2.
 */
using System;

internal sealed class NamedDestination2 : ContentItem
{
	private string name;

	private bool remote;

	public NamedDestination2(string name, bool remote)
	{
		if (name == null)
		{
			throw new NullReferenceException(StringTable5.Lookup(-843823328));
		}
		this.name = name;
		this.remote = remote;
	}

	public string DestinationName()
	{
		return name;
	}

	public bool IsRemote()
	{
		return remote;
	}

	/// <summary>
	/// Throws on null and returns false for any other item type. Names are compared with
	/// string.Equals, which is ordinal and case-sensitive.
	/// </summary>
	public override bool __ndcec65ef649f28f1e5243a46(ContentItem other)
	{
		if (other == null)
		{
			throw new NullReferenceException(StringTable5.Lookup(-843823285));
		}
		if (!(other is NamedDestination2))
		{
			return false;
		}
		NamedDestination2 destination = (NamedDestination2)other;
		if (!this.DestinationName().Equals(destination.DestinationName()))
		{
			return false;
		}
		if (this.IsRemote() != destination.IsRemote())
		{
			return false;
		}
		return true;
	}

	public override string ToString()
	{
		return StringTable5.Lookup(-843823163) + htb.calf.cklz();
	}

	public override void WriteTo(IWriter writer)
	{
		// An extra leading item is added when the inherited boag() check holds.
		ItemList2 items = new ItemList2();
		if (this.boag())
		{
			items.AddItem(null, StringTable5.Lookup(-844728622), StringTable5.Lookup(-844728622), StringTable5.Lookup(-843597542), this.boad());
		}
		items.AddItem(null, StringTable5.Lookup(-845011229), StringTable5.Lookup(-845011229), StringTable5.Lookup(-843597542), this.DestinationName());
		// The remote flag is written only when it is true. A missing item therefore means the
		// destination is not remote.
		if (this.IsRemote())
		{
			items.AddItem(null, StringTable5.Lookup(-844676216), StringTable5.Lookup(-844676216), StringTable5.Lookup(-843597542), StringTable5.Lookup(-844663458));
		}
		writer.__nc299efa043e88b8c678bece0(htb.calf.cklx(), htb.calf.cklz(), htb.calf.ckma(), items);
		writer.__n14f9b482312bdae6ac742703(htb.calf.cklx(), htb.calf.cklz(), htb.calf.ckma());
	}
}
