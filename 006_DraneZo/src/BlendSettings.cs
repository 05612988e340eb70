/// <summary>
/// Stores a blend kind with start and end ratios clamped to 0–1, so 1.4 becomes 1 and -0.2 becomes
/// 0. IsSpecialCase is true only when the kind equals zero and both ratios lie strictly between
/// 0.49 and 0.51. Both helper checks test that same open interval.
/// </summary>
internal sealed class BlendSettings
{
	private readonly kmx kind;

	private readonly float startRatio;

	private readonly float endRatio;

	public BlendSettings(kmx blendKind, float start, float end)
	{
		kind = blendKind;
		startRatio = ((start > 1f) ? 1f : ((start < 0f) ? 0f : start));
		endRatio = ((end > 1f) ? 1f : ((end < 0f) ? 0f : end));
	}

	public kmx GetKind()
	{
		return kind;
	}

	public float GetStartRatio()
	{
		return startRatio;
	}

	public float GetEndRatio()
	{
		return endRatio;
	}

	public bool IsSpecialCase()
	{
		if (IsEmpty(GetKind()) && IsApproximatelyHalfBounds(GetStartRatio()))
		{
			return IsApproximatelyHalf(GetEndRatio());
		}
		return false;
	}

	public static bool IsEmpty(kmx value)
	{
		return value == 0;
	}

	public static bool IsApproximatelyHalf(float value)
	{
		if (!(value > 0.49f))
		{
			return false;
		}
		if (!(value < 0.51f))
		{
			return false;
		}
		return true;
	}

	public static bool IsApproximatelyHalfBounds(float value)
	{
		if (!(value > 0.49f))
		{
			return false;
		}
		if (!(value < 0.51f))
		{
			return false;
		}
		return true;
	}
}
