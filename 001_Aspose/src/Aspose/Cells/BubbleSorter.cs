/*
 * Sorts an EntryCollection8 in place by ascending stz using bubble sort; null or single-item input
 * returns at once, a pass without swaps ends early, and equal stz values keep their order.
 */
using System;


namespace Aspose.Cells
{
	internal sealed class BubbleSorter
	{
		public BubbleSorter()
		{
		}

		internal static void SortItems(Aspose.Cells.EntryCollection8 entries)
		{
			if (entries == null || entries.Count <= 1)
			{
				return;
			}
			for (int count = entries.Count, pass = 0; pass < count - 1; pass++)
			{
				bool swapped = false;
				for (int index = 0; index < count - 1 - pass; index++)
				{
					if(entries[index].stz > entries[index + 1].stz)
					{
						Aspose.Cells.CellEntry temp = entries[index];
						entries[index] = entries[index + 1];
						entries[index + 1] = temp;
						swapped = true;
					}
				}
				if (!swapped)
				{
					break;
				}
			}
		}
	}
}
