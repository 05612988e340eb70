/// <summary>
/// Adds each non-null value's ftxv amount into one of four slots indexed by its ftxw, so ftxw must
/// fall in 0..3. It reports per-slot totals and the highest nonzero slot, or default(CellRef) when
/// all slots are zero.
/// </summary>
internal sealed class OccurrenceCounter
{
	private readonly int[] counts;

	internal OccurrenceCounter()
	{
		counts = new int[4];
	}

	internal void Accumulate(Dimension2 value)
	{
		if (value != null)
		{
			counts[(int)value.ftxw] += value.ftxv;
		}
	}

	internal CellRef GetHighestNonZeroIndex()
	{
		for (int num = 3; num >= 0; num--)
		{
			if (counts[num] != 0)
			{
				return (CellRef)num;
			}
		}
		return default(CellRef);
	}

	internal int GetCount(CellRef value)
	{
		return counts[(int)value];
	}
}
