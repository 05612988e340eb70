/// <summary>
/// Static tests on an integer: is it 2, is it neither 1 nor 8, and is it in 4 through 6.
/// </summary>
internal abstract class IntChecks
{
	public static bool IsTwo(int flags)
	{
		return flags == 2;
	}

	public static bool IsNotOneOrEight(int flags)
	{
		if (flags != 1)
		{
			return flags != 8;
		}

		return false;
	}

	public static bool IsMiddleRange(int flags)
	{
		switch (flags)
		{
			default:
				return false;
			case 4:
			case 5:
			case 6:
				return true;
		}
	}
}
