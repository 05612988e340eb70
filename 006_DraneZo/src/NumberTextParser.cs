/// <summary>
/// Provides helpers for reading numbers: a digit test that looks past a leading minus, and a double
/// parser that maps two separator strings to the invariant decimal separator before parsing.
/// </summary>
internal sealed class NumberTextParser
{
	public static bool IsDigitAfterSign(byte[] data, int index)
	{
		// 45 is ASCII '-'. A minus in the last byte yields false.
		if (data[index] != 45)
		{
			return IsDigit(data[index]);
		}
		if (index + 1 > data.Length - 1)
		{
			return false;
		}
		return IsDigit(data[index + 1]);
	}

	public static string NormalizeDecimalSeparators(string text)
	{
		return text.Replace(StringDecoder2.GetString(1580704052), System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator).Replace(StringDecoder2.GetString(1580709144), System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
	}

	public static double ParseInvariantDouble(string text)
	{
		// double.MinValue is the failure result, so callers cannot tell a failed parse from a
		// parsed MinValue.
		double result = double.MinValue;
		if (!double.TryParse(NormalizeDecimalSeparators(text.ToString()), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
		{
			result = double.MinValue;
		}
		return result;
	}

	private static bool IsDigit(byte value)
	{
		// The single byte is parsed with the current culture, so the result is true for any
		// one-character text that double.TryParse accepts.
		string s = System.Text.Encoding.ASCII.GetString(new byte[] { value });
		double result;
		return double.TryParse(s, out result);
	}
}
