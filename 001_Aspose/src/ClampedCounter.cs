/// <summary>
/// Moves an integer position forward by a fixed step, bounded by apcp and apcq. Each setter stores
/// the position one step before its target, so the next Advance returns that target. When Advance
/// passes apcq it returns -position - 1, and SetReflected decodes that form. Example: with step 2
/// and g = 10, Advance returns 10 and then 12; if apcq is 11, the second call returns -13.
/// </summary>
internal sealed class ClampedCounter : dws
{
	private readonly int step;

	private int position;

	internal ClampedCounter(CellStore c, int e, int g, int i, int o, int v)
		: base(c, e, g, i, o)
	{
		step = v;
		position = g - v;
	}

	public override int Advance()
	{
		position += step;
		if (position > apcq)
		{
			return -position - 1;
		}
		return position;
	}

	public override void SetValue(int A_0)
	{
		if (A_0 <= apcm)
		{
			position = apcp - step;
		}
		else if (A_0 == apcn)
		{
			if (apco.FindPosition(apcq) < A_0)
			{
				position = apcq;
				return;
			}
			position = apcq - step;
		}
		else if (apcn > -1 && A_0 > apcn)
		{
			position = apcq;
		}
		else
		{
			position = apco.FindPositionWithin(A_0, apcp, apcq);
			if (position < 0)
			{
				position = -position - 1;
			}
			position -= step;
		}
	}

	public override void SetClamped(int c)
	{
		if (c < apcp)
		{
			position = apcp - step;
		}
		else if (c > apcq)
		{
			position = apcq;
		}
		else
		{
			position = c - step;
		}
	}

	public override void ResetToStart()
	{
		position = apcp - step;
	}

	protected override void SetReflected(int A_0)
	{
		if (A_0 < 0)
		{
			position = -A_0 - 1 - step;
		}
		else
		{
			position = A_0;
		}
	}
}
