/// <summary>
/// Keeps strings in a growable array and finds them by binary search, which is correct only if they
/// were added in ordinal order. Find returns true with the match's index, or false with the index
/// where the item would go: searching "b" in ["a","c"] ends with middle 1 and a negative
/// comparison, giving 1. Add makes room at the end through ShiftItems. When ShiftItems needs more
/// space it allocates double the required size, so a ninth item in 8 slots gives 18. It halves the
/// array when the array is under a third used. TrimTo sets capacity to value only when value is at
/// least count. Reset restores an empty 8-slot array.
/// </summary>
internal sealed class SortedStringList
{
	private string[] items;
	private int count;

	public SortedStringList()
		{
			items = new string[8];
			count = 0;
		}

	public void Add(string value)
		{
			ShiftItems(count, 1);
			items[count++] = value;
		}

	public int GetCount()
		{
			return count;
		}

	public int GetCapacity()
		{
			return items.Length;
		}

	public void TrimTo(int value)
		{
			if (count > value)
				return;

			string[] resized = new string[value];
			System.Array.Copy(items, resized, count);
			items = resized;
		}

	[System.Runtime.CompilerServices.IndexerNameAttribute("Item")]
	public string this[int index]
		{
			get
				{
					return items[index];
				}
		}

	public bool Find(string item, out int index)
		{
			if (count == 0)
			{
				index = 0;
				return false;
			}

			int low = 0;
			int high = count - 1;
			int middle = 0;
			int comparison = 0;
			while (low <= high)
			{
				middle = (low + high) / 2;
				string current = items[middle];
				// Uses ordinal String.CompareOrdinal, matching the order the items are kept in.
				comparison = System.String.CompareOrdinal(item, current);
				if (comparison == 0)
				{
					index = middle;
					return true;
				}

				if (comparison > 0)
				{
					low = middle + 1;
					continue;
				}

				high = middle - 1;
			}

			if (comparison > 0)
				index = middle + 1;
			else
				index = middle;

			return false;
		}

	internal void Reset()
		{
			count = 0;
			items = new string[8];
		}

	internal void ShiftItems(int index, int count)
		{
			int required = this.count + count;
			if (required > items.Length)
			{
				string[] grown = new string[required * 2];
				System.Array.Copy(items, 0, grown,
					0, index);
				if (this.count > index)
					System.Array.Copy(items, index,
						 grown, index + count, this.count - index);
				items = grown;
			}
			else
			{
				if (count > 0 && required > 8 && required < items.Length / 3)
				{
					string[] shrunk = new string[items.Length / 2];
					System.Array.Copy(items, 0, shrunk,
						0, index);
					if (this.count > index)
						System.Array.Copy(items, index,
							 shrunk, index + count, this.count - index);
					items = shrunk;
					return;
				}

				if (this.count > index)
					System.Array.Copy(items, index,
						 items, index + count, this.count - index);
			}
		}
}
