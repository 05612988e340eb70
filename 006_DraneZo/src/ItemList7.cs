/// <summary>
/// Totals run lengths per kind in four slots, ignoring null runs, and reports the highest-numbered
/// kind whose total is nonzero, or the default kind when all totals are zero.
/// </summary>
internal sealed class ItemList7
{
	private readonly int[] counts;

	internal ItemList7()
	{
		this.counts = new int[4];
	}

	internal void Record(TypedRun run)
	{
		bool flag = run != null;
		if (flag)
		{
			this.counts[(int)run.Kind] += run.Length;
		}
	}

	internal BorderSpec FindLargestNonZero()
	{
		int index = 3;
		while (index >= 0)
		{
			bool flag = this.counts[index] != 0;
			if (flag)
			{
				return (BorderSpec)index;
			}
			index--;
		}
		return default(BorderSpec);
	}

	internal int GetCount(BorderSpec kind)
	{
		return this.counts[(int)kind];
	}
}
