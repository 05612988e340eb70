/*
 * Mutable record of a title, two flags, a RecordHeader array, an index and a level. Each value is
 * read and set through a pair of overloaded methods. It derives from FileHeader3 and overrides one
 * byte-returning member to return 2.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class TableColumnInfo : FileHeader3
{
	private string title;

	private bool visible;

	private bool locked;

	private RecordHeader[] items;

	private int index;

	private int level;

	public TableColumnInfo()
	{
		// Items starts as an empty array rather than null, and index and level start at -1. Items
		// can therefore be read or iterated before any set.
		this.items = new RecordHeader[0];
		this.index = -1;
		this.level = -1;
	}

	public string Title()
	{
		return this.title;
	}

	public void Title(string e)
	{
		this.title = e;
	}

	public bool Visible()
	{
		return this.visible;
	}

	public void Visible(bool e)
	{
		this.visible = e;
	}

	public bool Locked()
	{
		return this.locked;
	}

	public void Locked(bool e)
	{
		this.locked = e;
	}

	public RecordHeader[] Items()
	{
		return this.items;
	}

	public void Items(RecordHeader[] e)
	{
		this.items = e;
	}

	public int Index()
	{
		return this.index;
	}

	public void Index(int e)
	{
		this.index = e;
	}

	public int Level()
	{
		return this.level;
	}

	public void Level(int e)
	{
		this.level = e;
	}

	[SpecialName]
	public override byte __n73ecadbeecc9f8d092c2ae6f()
	{
		return 2;
	}
}
