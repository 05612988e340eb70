/// <summary>
/// Holds a lower and an upper PairedByteElement. WriteTo packs them as (lower first*256 +
/// second)*4096 + upper first*256 + second, so lower (1,2) and upper (0,3) give 258*4096+3 =
/// 1056771; negative results go to cgwf and the rest to cgwh. ResetUnlessEmpty nulls both halves,
/// except on the shared Empty instance.
/// </summary>
internal sealed class ValuePair5
{
	private PairedByteElement lower;

	private PairedByteElement upper;

	internal static readonly ValuePair5 Empty = new ValuePair5(new PairedByteElement(0, 0, false), new PairedByteElement(0, 0, false));

	internal ValuePair5(PairedByteElement lowerValue, PairedByteElement upperValue)
	{
		lower = lowerValue;
		upper = upperValue;
	}

	internal PairedByteElement GetLower()
	{
		return lower;
	}

	internal void SetLower(PairedByteElement value)
	{
		lower = value;
	}

	internal PairedByteElement GetUpper()
	{
		return upper;
	}

	internal void SetUpper(PairedByteElement value)
	{
		upper = value;
	}

	internal void WriteTo(OutputWriter writer)
	{
		int num = lower.GetFirst() * 256 + lower.GetSecond();
		num = num * 4096 + upper.GetFirst() * 256 + upper.GetSecond();
		if (num < 0)
		{
			writer.cgwf(num);
		}
		else
		{
			writer.cgwh(num);
		}
	}

	internal void ResetUnlessEmpty()
	{
		if (this == Empty)
		{
			return;
		}
		lower = null;
		upper = null;
	}
}
