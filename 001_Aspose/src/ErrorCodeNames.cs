/*
 * Maps error codes 20 to 25 to names from StringTable.xjd, with one fallback for any other code;
 * DescribeError puts the decimal code between two further table strings after the name.
 */
#pragma warning disable


internal abstract class ErrorCodeNames
{
	protected ErrorCodeNames()
	{
	}

	public static string ErrorName(short code)
	{
		switch (code)
		{
		case 21:
			return StringTable.xjd(-301608642);
		case 23:
			return StringTable.xjd(-301608662);
		case 20:
			return StringTable.xjd(-301608685);
		case 22:
			return StringTable.xjd(-301608582);
		case 24:
			return StringTable.xjd(-301608598);
		case 25:
			return StringTable.xjd(-301608614);
		default:
			return StringTable.xjd(-301438206);
		}
	}

	public static string DescribeError(short code)
	{
		return ErrorCodeNames.ErrorName(code) + StringTable.xjd(-301355190) + code.ToString() + StringTable.xjd(-301355198);
	}
}
