using System.Collections.Generic;

internal sealed class ShiftedList : List<SizedItem>
{
	// Doc: Constructor with source items.
	// Param: itemsSource: Source items.
	public ShiftedList(List<SizedItem> itemsSource)
	{
		foreach (SizedItem item in itemsSource)
		{
			Add(item);
		}
	}

	internal void NotifyItemAt(int position)
	{
		int num = position - 2;
		if (num > -1 && num < base.Count)
		{
			base[num].__nff7af0833b8564bed7f678e5();
		}
	}
}
