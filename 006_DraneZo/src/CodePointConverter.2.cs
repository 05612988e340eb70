/*
 * Converts between UTF-16 strings and arrays of Unicode code points, joining surrogate pairs on
 * the way in and splitting supplementary values into pairs on the way out. Malformed surrogates
 * either throw or become the replacement value.
 */
using System;

internal sealed class CodePointConverter
{
	public static int[] ToCodePoints(string s, int replacement, bool throwOnInvalid)
	{
		int length = s.Length;
		if (length == 0)
		{
			return new int[0];
		}
		int[] array = new int[length];
		int count = 0;
		for (int i = 0; i < length; i++)
		{
			int codePoint = s[i];
			// 55296 to 57343 is the UTF-16 surrogate range; values below 56320 are high
			// surrogates, the rest low.
			if (codePoint >= 55296 && codePoint < 57344)
			{
				int high = codePoint;
				// Past the end, low reads as 0, so a trailing high surrogate counts as unpaired.
				int low = ((i + 1 < length) ? s[i + 1] : 0);
				if (high < 56320)
				{
					if (low >= 56320 && low < 57344)
					{
						// Example: high 55357 and low 56832 give (61 << 10) + 512 + 65536 =
						// 128512, and the low char is skipped.
						codePoint = (((high - 55296) << 10) + (low - 56320) + 65536);
						i++;
					}
					else
					{
						if (throwOnInvalid)
						{
							throw new ArgumentException(StringTable5.Lookup(-843586564));
						}
						codePoint = replacement;
					}
				}
				else
				{
					if (throwOnInvalid)
					{
						throw new ArgumentException(StringTable5.Lookup(-843586652));
					}
					codePoint = replacement;
				}
			}
			array[count++] = codePoint;
		}
		// Each joined pair uses one slot for two chars, so trimming happens only when at least one
		// pair was joined.
		if (count == length)
		{
			return array;
		}
		int[] result = new int[count];
		Array.Copy(array, 0, result, 0, count);
		return result;
	}

	public static string FromCodePoints(int[] codePoints)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		foreach (int codePoint in codePoints)
		{
			if (codePoint < 65536)
			{
				if (codePoint < 55296 || codePoint > 57343)
				{
					stringBuilder.Append((char)codePoint);
					continue;
				}
				string hex = qvd.eili(codePoint);
				throw new ArgumentException(StringTable5.Lookup(-843584436) + StringHelper.bima(hex, 2, hex.Length - 1) + StringTable5.Lookup(-843584402));
			}
			if (codePoint < 1114112)
			{
				// Example: 128512 - 65536 = 62976; 62976 >> 10 is 61, giving high 55357; 62976 &
				// 0x3FF is 512, giving low 56832.
				int high = ((codePoint - 65536 >> 10) & 0x3FF) + 55296;
				int low = ((codePoint - 65536) & 0x3FF) + 56320;
				stringBuilder.Append((char)high);
				stringBuilder.Append((char)low);
				continue;
			}
			string text = qvd.eili(codePoint);
			throw new ArgumentException(StringTable5.Lookup(-843584436) + StringHelper.bima(text, 2, text.Length - 1) + StringTable5.Lookup(-843584501));
		}
		return stringBuilder.ToString();
	}
}
