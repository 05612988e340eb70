/// <summary>
/// Record holding items of type T read from binary input. ReadEntries seeks to the record's offset,
/// reads a list of offsets, and creates one T per offset, which reads itself relative to the record
/// offset.
/// </summary>
internal sealed class ItemList10<T> : RecordBase2 where T : RecordItemBase, new()
{
	private System.Collections.Generic.List<T> items = new System.Collections.Generic.List<T>();

	internal ItemList10(long start, long length)
		: base(start, length)
	{
	}

	public int CountItems()
	{
		return items.Count;
	}

	public T this[int index]
	{
		get
		{
			return items[index];
		}
	}

	public T[] ToItemArray()
	{
		return items.ToArray();
	}

	internal override void ReadEntries(BinaryInput input)
	{
		// Items are appended, so reading twice adds to the existing list.
		input.Seek(Offset);
		System.Collections.Generic.List<ushort> list = RecordBase2.ReadOffsetList(input);
		int num = 0;
		while (num < list.Count)
		{
			T val = System.Activator.CreateInstance<T>();
			val.Read(Offset, list[num], input);
			items.Add(val);
			num++;
		}
	}
}
