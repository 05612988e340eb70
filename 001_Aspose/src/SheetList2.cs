/// <summary>
/// Keeps KeyValueItem pairs unique by a case-insensitive match on both first and second values,
/// returning the index of the match or of a newly appended item.
/// </summary>
internal sealed class SheetList2 : Aspose.Cells.CollectionBase<KeyValueItem>
{
	public SheetList2()
	{
	}
	public KeyValueItem this[int index]
	{
		get
		{
			return this.InnerList[index];
		}
	}
	internal int AddOrGetIndex(string first, string second)
	{
		int index;
		KeyValueItem item;
		for (index = 0; index < this.Count; index++)
		{
			item = this.InnerList[index];
			// The true argument ignores case using the current culture; two null strings compare
			// equal.
			if (string.Compare(first, item.FirstValue(), true) == 0 && string.Compare(second, item.SecondValue(), true) == 0)
			{
				return index;
			}
		}
		KeyValueItem added = new KeyValueItem(first, second);
		this.InnerList.Add(added);
		return this.Count - 1;
	}
	/// <summary>
	/// third is not part of the match, and a matching item keeps its existing ThirdValue.
	/// </summary>
	internal int AddOrGetIndexWithValue(string first, string second, string third)
	{
		int index;
		KeyValueItem item;
		for (index = 0; index < this.Count; index++)
		{
			item = this.InnerList[index];
			if (string.Compare(first, item.FirstValue(), true) == 0 && string.Compare(second, item.SecondValue(), true) == 0)
			{
				return index;
			}
		}
		KeyValueItem added = new KeyValueItem(first, second);
		added.ThirdValue = third;
		this.InnerList.Add(added);
		return this.Count - 1;
	}
	internal void CopyFrom(SheetList2 source)
	{
		// Clearing first means CopyFrom(this) leaves the list empty.
		this.Clear();
		for (int index = 0; index < source.Count; index++)
		{
			KeyValueItem item = source.InnerList[index];
			// New items carry all three values, so the two lists share no KeyValueItem instances
			// afterwards.
			KeyValueItem copy = new KeyValueItem(item.FirstValue(), item.SecondValue(), item.ThirdValue);
			this.InnerList.Add(copy);
		}
	}
	internal int IndexOfItem(KeyValueItem item)
	{
		return this.InnerList.IndexOf(item);
	}
}
