/// <summary>
/// IsValidRounding accepts only 1 through 4, so 0 or 5 return false.
/// </summary>
internal abstract class ValidationHelper
{
	protected ValidationHelper()
	{
	}

	public static bool IsValidRounding(short value)
	{
		if (value >= 1)
		{
			return value <= 4;
		}
		return false;
	}
}
