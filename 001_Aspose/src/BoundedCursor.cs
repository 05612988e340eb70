/// <summary>
/// Cursor over a CellStore range bounded by the base fields apcp and apcq, moving in steps of step.
/// position is kept one step ahead of the index last reached, so Previous subtracts step first and
/// reports running below apcp as -apcp - 1.
/// </summary>
internal sealed class BoundedCursor : dws
{
	private readonly int step;

	private int position;

	internal BoundedCursor(CellStore store, int minKey, int maxKey, int lowIndex, int initialIndex, int step)
		: base(store, minKey, maxKey, lowIndex, initialIndex)
	{
		this.step = step;
		position = initialIndex + step;
	}

	public override int Previous()
	{
		position -= step;
		if (position < apcp)
		{
			return -apcp - 1;
		}
		return position;
	}

	public override void Seek(int key)
	{
		if (key < apcm)
		{
			position = apcp;
		}
		else if (key == apcm)
		{
			if (apco.FindPosition(apcp) == key)
			{
				position = apcp + step;
			}
			else
			{
				position = apcp;
			}
		}
		else if (apcn > -1 && key >= apcn)
		{
			position = apcq + step;
		}
		else
		{
			position = apco.FindPositionWithin(key, apcp, apcq);
			// A negative result encodes insertion point p as -p - 1; a hit at 7 with step 1 leaves
			// position at 8.
			if (position < 0)
			{
				position = -position - 1;
			}
			else
			{
				position += step;
			}
		}
	}

	public override void ResetTo(int index)
	{
		if (index < apcp)
		{
			position = apcp;
		}
		else if (index > apcq)
		{
			position = apcq + step;
		}
		else
		{
			position = index + step;
		}
	}

	public override void MoveToEnd()
	{
		position = apcq + step;
	}

	protected override void SetPosition(int index)
	{
		if (index < 0)
		{
			position = -index - 1;
		}
		else
		{
			position = index;
		}
	}
}
