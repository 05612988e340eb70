/// <summary>
/// Holds BlockBase items in a list plus an int-keyed lookup, a count of the non-null items added,
/// an id or a name and index, and a hidden flag. FilterChars uses the lookup's keys to blank out
/// characters.
/// </summary>
class BufferBase2
{
	internal ChunkWriter Source;

	protected System.Collections.Generic.List<BlockBase> Items;

	protected System.Collections.Generic.Dictionary<int, BlockBase> ItemsByKey
		;

	private int id;

	private string name;

	private int index;

	private int count;

	private bool isHidden;

	public BufferBase2(ChunkWriter source, int id)
	{
		Source = source;
		this.id = id;
	}

	public BufferBase2(ChunkWriter source, string name)
	{
		Source = source;
		this.name = name;
	}

	public BufferBase2(ChunkWriter source, string name, int index)
	{
		Source = source;
		this.name = name;
		this.index = index;
	}

	public virtual ChunkWriter GetSource()
	{
		return Source;
	}

	public virtual int GetId()
	{
		return id;
	}

	public System.Collections.Generic.IList<BlockBase> GetItems()
	{
		return Items;
	}

	public void SetItems(System.Collections.Generic.IList<BlockBase> items)
	{
		// Replaces only the list; ItemsByKey and count keep their earlier contents.
		Items.Clear();
		foreach (BlockBase l in items)
		{
			Items.Add(l);
		}
	}

	public virtual BlockBase FindItem(int key)
	{
		if (ItemsByKey.ContainsKey(key))
		{
			return ItemsByKey[key];
		}
		else
		{
			return null;
		}
	}

	public virtual void AddItem(BlockBase item, int key)
	{
		// A duplicate key is ignored, and null items are stored but not counted.
		if (!this.ItemsByKey.ContainsKey(key))
		{
			Items.Add(item);
			ItemsByKey.Add(key, item);
			if (item != null)
			{
				count++;
			}
		}
	}

	public string GetName()
	{
		return name;
	}

	public int GetIndex()
	{
		return index;
	}

	public int GetCount()
	{
		return count;
	}

	internal bool GetIsHidden()
	{
		return isHidden;
	}

	internal void SetIsHidden(bool value)
	{
		isHidden = value;
	}

	internal char[] FilterChars(char[] chars)
	{
		for (int i = 0; i < chars.Length; i++)
		{
			// Edits the array in place: with keys 65 and 66, "AC" becomes "A ".
			if (!ItemsByKey.ContainsKey((int)chars[i]))
			{
				chars[i] = ' ';
			}
		}
		return chars;
	}
}
