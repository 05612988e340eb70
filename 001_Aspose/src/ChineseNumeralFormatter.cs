/*
 * Formats a numeric string as Chinese-style numerals. Integer digits are mapped through a digit
 * mapper and followed by place-unit characters for tens, hundreds and thousands, with a group unit
 * every four places. A fractional part is appended after a point as plain mapped digits. Create
 * picks a 15-entry unit table and two flags from the context's style and code, or returns null
 * when no table applies.
 */
using System.Text;

internal sealed class ChineseNumeralFormatter : jzq
{
	private readonly jzq digitMapper;

	/// <summary>
	/// Index k is the unit written after a digit that has k+1 digits to its right. Indexes 3, 7 and
	/// 11 are the group units.
	/// </summary>
	private readonly char[] units;

	private readonly bool insertZero;

	private readonly bool keepLeadingOne;

	private ChineseNumeralFormatter(char[] units, jzq digitMapper, bool insertZero, bool keepLeadingOne)
	{
		this.units = units;
		this.digitMapper = digitMapper;
		this.insertZero = insertZero;
		this.keepLeadingOne = keepLeadingOne;
	}

	internal static ChineseNumeralFormatter Create(FormatContext2 context)
	{
		// Only styles 1, 2 and 3 give a formatter. Style 2 falls back to alkr().xow() when alkv()
		// is 0, but styles 1 and 3 do not.
		int style = context.alkz();
		if (style > 3)
		{
			return null;
		}
		jzq mapper = context.alla();
		if (mapper == null)
		{
			return null;
		}
		bool zeroFlag = true;
		bool oneFlag = true;
		char[] array = null;
		if (style == 2)
		{
			switch ((context.alkv() == 0) ? context.alkr().xow() : context.alkv())
			{
			case 4:
			case 2052:
				array = new char[15]
				{
					'拾', '佰', '仟', '万', '拾', '佰', '仟', '亿', '拾', '佰',
					'仟', '兆', '拾', '佰', '仟'
				};
				break;
			case 1028:
			case 3076:
			case 4100:
			case 5124:
			case 31748:
				array = new char[15]
				{
					'拾', '佰', '仟', '萬', '拾', '佰', '仟', '億', '拾', '佰',
					'仟', '兆', '拾', '佰', '仟'
				};
				break;
			case 17:
			case 18:
			case 1041:
			case 1042:
				// This group turns off writing a zero digit across gaps between non-zero digits.
				zeroFlag = false;
				array = new char[15]
				{
					'拾', '百', '阡', '萬', '拾', '百', '阡', '億', '拾', '百',
					'阡', '兆', '拾', '百', '阡'
				};
				break;
			default:
				return null;
			}
		}
		else if (style == 1 || style == 3)
		{
			switch (context.alkv())
			{
			case 4:
			case 2052:
				array = new char[15]
				{
					'十', '百', '千', '万', '十', '百', '千', '亿', '十', '百',
					'千', '兆', '十', '百', '千'
				};
				break;
			case 1028:
			case 3076:
			case 4100:
			case 5124:
			case 31748:
				array = new char[15]
				{
					'十', '百', '千', '萬', '十', '百', '千', '億', '十', '百',
					'千', '兆', '十', '百', '千'
				};
				break;
			case 17:
			case 18:
			case 1041:
			case 1042:
				zeroFlag = false;
				// Set only for style 1 with a matching primary language. Otherwise a leading 1 is
				// dropped before tens, hundreds and thousands.
				oneFlag = style == 1 && LocaleCodeMapper.MatchesPrimaryLanguage(18, context.alkv());
				array = new char[15]
				{
					'十', '百', '千', '万', '十', '百', '千', '億', '十', '百',
					'千', '兆', '十', '百', '千'
				};
				break;
			default:
				return null;
			}
		}
		else
		{
			return null;
		}
		return new ChineseNumeralFormatter(array, mapper, zeroFlag, oneFlag);
	}

	public override char MapDigit(char digit)
	{
		return digitMapper.MapDigit(digit);
	}

	public override string FormatString(string value)
	{
		StringBuilder builder = new StringBuilder(value.Length * 2);
		FormatTo(value, builder);
		return builder.ToString();
	}

	public override void FormatTo(string value, StringBuilder output)
	{
		char[] array = value.ToCharArray();
		if (output == null)
		{
			output = new StringBuilder(array.Length * 2);
		}
		// num ends as the number of integer digits. With one digit or none, unit formatting is
		// skipped.
		int num = 0;
		while (num < array.Length && array[num] != '.')
		{
			num++;
		}
		if (num > 1)
		{
			num--;
			int lastNonZero = num;
			if (array[lastNonZero] == '0')
			{
				lastNonZero--;
				while (lastNonZero > -1 && array[lastNonZero] == '0')
				{
					lastNonZero--;
				}
			}
			// When the integer part is longer than the unit table covers, the leading digits are
			// written plainly and units start later.
			int i = num - units.Length;
			if (i > 0)
			{
				i += 3;
				digitMapper.ldl(array, 0, i, output);
			}
			else
			{
				i = 0;
			}
			num--;
			if (i < lastNonZero)
			{
				bool pendingZero = false;
				bool allowGroupUnit = true;
				do
				{
					// Zeros are never written here. A zero at a group position writes that group
					// unit once, and any other zero sets pendingZero so that a single zero appears
					// before the next non-zero digit.
					if (array[i] == '0')
					{
						if (allowGroupUnit && (num - i) % 4 == 3)
						{
							output.Append(units[num - i]);
							pendingZero = false;
							allowGroupUnit = false;
						}
						else
						{
							pendingZero = true;
						}
					}
					else
					{
						if (pendingZero)
						{
							if (insertZero)
							{
								output.Append(digitMapper.MapDigit('0'));
							}
							pendingZero = false;
						}
						if (keepLeadingOne || (num - i + 1) % 4 == 0 || array[i] != '1')
						{
							output.Append(digitMapper.MapDigit(array[i]));
						}
						output.Append(units[num - i]);
						allowGroupUnit = (num - i) % 4 != 3;
					}
					i++;
				}
				while (i != lastNonZero);
				// For '20500' this gives 2 and 万, then the pending zero, then 5 and 百 after the
				// loop.
				if (pendingZero && insertZero && array[lastNonZero] != '0')
				{
					output.Append(digitMapper.MapDigit('0'));
				}
			}
			if (keepLeadingOne || array[i] != '1' || (num - i + 1) % 4 == 0)
			{
				output.Append(digitMapper.MapDigit(array[i]));
			}
			i = num - i;
			if (i > -1)
			{
				output.Append(units[i]);
				// A last digit on a non-group unit inside the second or third group also needs
				// that group's unit. For '50000000', i is 6, which writes 千 and then units[3], 万.
				if (i > 3 && i < 11 && i % 4 != 3)
				{
					output.Append(units[i - (i % 4) - 1]);
				}
			}
			// Moves num from the second-to-last integer index to just past the decimal point.
			num += 3;
		}
		else
		{
			output.Append(digitMapper.MapDigit(array[0]));
			num++;
		}
		if (num < array.Length)
		{
			output.Append('.');
			digitMapper.ldl(array, num, array.Length, output);
		}
	}
}
