/*
 * Maps PrintScaling to and from two setting strings. None has its own string, and every other
 * value, including any unrecognised string on parsing, falls back to AppDefault's string.
 */
using DraneZo;

internal static class PrintScalingConverter
{
	public static string ToSettingString(PrintScaling scaling)
	{
		bool flag = scaling == PrintScaling.AppDefault;
		string result;
		if (flag)
		{
			result = StringDecoder2.GetString(1580942927);
		}
		else
		{
			bool flag2 = scaling == PrintScaling.None;
			if (flag2)
			{
				result = StringDecoder2.GetString(1580497591);
			}
			else
			{
				result = StringDecoder2.GetString(1580942927);
			}
		}
		return result;
	}

	public static PrintScaling ParseScaling(string text)
	{
		bool flag = text == StringDecoder2.GetString(1580942927);
		PrintScaling result;
		if (flag)
		{
			result = PrintScaling.AppDefault;
		}
		else
		{
			bool flag2 = text == StringDecoder2.GetString(1580497591);
			if (flag2)
			{
				result = PrintScaling.None;
			}
			else
			{
				result = PrintScaling.AppDefault;
			}
		}
		return result;
	}
}
