/*
 * Formats a list number in one of five styles, and uses plain decimal for any other style. Roman
 * text is one 'M' for each full thousand, followed by lookup rows for hundreds, tens and ones.
 * Letter text is one letter repeated once for each pass through the alphabet.
 */
using System.Text;
using DraneZo;

internal static class NumberingFormatter
{
	internal static string FormatNumbering(NumberingStyle numberingStyle, int value)
	{
		switch (numberingStyle)
		{
		case NumberingStyle.NumeralsArabic:
			return value.ToString();
		case NumberingStyle.NumeralsRomanLowercase:
			return ToRoman(value).ToLower();
		case NumberingStyle.NumeralsRomanUppercase:
			return ToRoman(value).ToUpper();
		case NumberingStyle.LettersLowercase:
			return ToLetters(value).ToLower();
		case NumberingStyle.LettersUppercase:
			return ToLetters(value).ToUpper();
		default:
			return value.ToString();
		}
	}

	private static string ToRoman(int value)
	{
		StringBuilder stringBuilder = new StringBuilder();
		// Row i holds the text for the digit in the 10^i place, and a zero digit has empty text.
		string[][] array = new string[3][]
		{
			new string[10] { "", StringDecoder2.GetString(1580727643), StringDecoder2.GetString(1581072265), StringDecoder2.GetString(1581072256), StringDecoder2.GetString(1581209361), StringDecoder2.GetString(1580565914), StringDecoder2.GetString(1581187888), StringDecoder2.GetString(1581072282), StringDecoder2.GetString(1581072300), StringDecoder2.GetString(1581072289) },
			new string[10] { "", StringDecoder2.GetString(1580565930), StringDecoder2.GetString(1580899941), StringDecoder2.GetString(1580900059), StringDecoder2.GetString(1579559001), StringDecoder2.GetString(1580565978), StringDecoder2.GetString(1579558992), StringDecoder2.GetString(1579559019), StringDecoder2.GetString(1579559037), StringDecoder2.GetString(1579559030) },
			new string[10] { "", StringDecoder2.GetString(1580565778), StringDecoder2.GetString(1580470684), StringDecoder2.GetString(1579558921), StringDecoder2.GetString(1579558915), StringDecoder2.GetString(1580717241), StringDecoder2.GetString(1581076126), StringDecoder2.GetString(1579558938), StringDecoder2.GetString(1579558956), StringDecoder2.GetString(1580396346) }
		};
		while (value >= 1000)
		{
			stringBuilder.Append('M');
			value -= 1000;
		}
		string text = string.Empty;
		for (int i = 0; i < 3; i++)
		{
			// Digits are read from lowest to highest and prepended. For example, 2024 gives MM,
			// then the tens text for 2, then the ones text for 4. A value of 0 yields an empty
			// string.
			text = array[i][value % 10] + text;
			value /= 10;
		}
		stringBuilder.Append(text);
		return stringBuilder.ToString();
	}

	private static string ToLetters(int value)
	{
		// Shifting to zero-based makes 26 the last letter with one copy and 27 the start of the
		// second round: 1→A, 26→Z, 27→AA, 28→BB, 53→AAA.
		value--;
		int num = value / 26 + 1;
		StringBuilder stringBuilder = new StringBuilder(num);
		char value2 = (char)(65 + value % 26);
		for (int i = 1; i <= num; i++)
		{
			stringBuilder.Append(value2);
		}
		return stringBuilder.ToString();
	}
}
