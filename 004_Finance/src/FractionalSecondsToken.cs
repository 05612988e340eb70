/*
 * Appends a DateTime's fractional seconds after the host's decimal separator, cut to a fixed digit
 * count.
 */
using System;
using System.Text;
sealed class FractionalSecondsToken : DecoratedTextElement
{
    private readonly int digits;

	internal FractionalSecondsToken(ColorParser obj, string prefix, string suffix, int digitCount)
		: base(obj, prefix, suffix)
	{
		digits = digitCount;
	}


	
    protected override void AppendBody(SectionMarkerSettings context, DateTime value, double serial, StringBuilder result)
	{
		int i = value.Millisecond;
		// Milliseconds are truncated to the digit count and zero-padded: 987 ms gives 9 or 98, and
		// 5 ms with three digits gives 005.
		switch (digits)
		{
			case 1:
				i = (int)(((float)i / 1E+02f));
				break;
			case 2:
				i = (int)(((float)i / 1E+01f));
				break;
		}
		result.Append(source.GetHost().nfx().NumberFormat.NumberDecimalSeparator);
		string text = i.ToString();
		for (int j = text.Length; j < digits; j++)
		{
			result.Append('0');
		}
		result.Append(text);
	}
}
