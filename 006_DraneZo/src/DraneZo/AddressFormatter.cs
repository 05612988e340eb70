/*
 * Formats a key's numeric value as four base-256 groups joined by dots.
 */
using System;

namespace DraneZo;

internal sealed class AddressFormatter
{
	public string FormatAddress(ValueKey4 key)
	{
		double num = key.GetValue();
		System.Text.StringBuilder stringBuilder = StringBuilderPool.Rent();
		// Each pass puts the lowest group in front, so 258 becomes 0.0.1.2.
		for (int i = 1; i < 5; i++)
		{
			stringBuilder.Insert(0, num % 256.0);
			if (i != 4)
			{
				stringBuilder.Insert(0, '.');
			}
			num = System.Math.Floor(num / 256.0);
		}
		string result = stringBuilder.ToString();
		StringBuilderPool.Return(stringBuilder);
		return result;
	}
}
