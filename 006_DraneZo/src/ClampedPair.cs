/// <summary>
/// Holds a mode token and two fractions, each clamped into 0 to 1 on construction; IsCentered is
/// true only when the token is mode zero and both fractions lie strictly between 0.49 and 0.51.
/// </summary>
internal sealed class ClampedPair
{
	private readonly EffectMode token;

	private readonly float start;

	private readonly float end;

	public ClampedPair(EffectMode charKerningType, float horizontalScale, float verticalScale)
	{
		token = charKerningType;
		float num;
		// Clamping examples: 1.7 becomes 1, -0.2 becomes 0 and 0.3 stays 0.3. NaN fails both
		// comparisons and is stored unchanged.
		if (horizontalScale > 1f)
		{
			num = 1f;
		}
		else if (horizontalScale < 0f)
		{
			num = 0f;
		}
		else
		{
			num = horizontalScale;
		}
		start = num;
		float num2;
		if (verticalScale > 1f)
		{
			num2 = 1f;
		}
		else if (verticalScale < 0f)
		{
			num2 = 0f;
		}
		else
		{
			num2 = verticalScale;
		}
		end = num2;
	}

	public EffectMode GetToken()
	{
		return token;
	}

	public float GetStart()
	{
		return start;
	}

	public float GetEnd()
	{
		return end;
	}

	public bool IsCentered()
	{
		return IsEmpty(GetToken()) && IsStartNearHalf(GetStart()) && IsEndNearHalf(GetEnd());
	}

	public static bool IsEmpty(EffectMode kerningType)
	{
		return kerningType == (EffectMode)0;
	}

	public static bool IsEndNearHalf(float horizontalScale)
	{
		// The interval is open, so exactly 0.49 or 0.51 does not count as near half.
		return horizontalScale > 0.49f && horizontalScale < 0.51f;
	}

	public static bool IsStartNearHalf(float verticalScale)
	{
		return verticalScale > 0.49f && verticalScale < 0.51f;
	}
}
