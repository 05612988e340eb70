/*
 * Implements the parser's token callbacks for one locale. Each Check method looks at a char array
 * from a start index and reports how many characters form a separator, symbol, AM/PM marker or
 * month name, or returns a field object for a date part; 0 or null means no match. Separators come
 * from LocaleNumberFormatConstants, and currency and percent symbols from its culture's
 * NumberFormat. The culture's LCID decides in the constructor whether English month names are
 * tried. Month results pack the month number, match length and a full-name flag into one int,
 * which the static helpers unpack, and localized month matchers are built lazily and then reused.
 */
using System;
using System.Text;
using System.Globalization;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Format
{
	internal class CellsParseTokenInspector : IParseTokenInspector
	{
		private const int MASK_MONTH_VALUE = unchecked((int)0xF0000000);
		private const int MASK_MONTH_LENGTH = 0x03FFFFFF;
		private const int MASK_MONTH_LONG = 0x8000000;

		/// <summary>
		/// Bits 28-31 hold the month. Shifting right once and masking with int.MaxValue drops the
		/// sign bit first, so months 8-12, whose encodings are negative, still decode. For example,
		/// 12&lt;&lt;28 is 0xC0000000, &gt;&gt;1 and the mask give 0x60000000, and &gt;&gt;27 gives
		/// 12. The full-name flag at bit 27 is shifted out.
		/// </summary>
		internal static int GetMonthFromParsedTextMonth(int parsedValue)
		{
            return (parsedValue >> 1 & int.MaxValue) >> 27;
        }

		/// <summary>
		/// The low 26 bits hold the number of characters matched, e.g. 4 for "Sept".
		/// </summary>
		internal static int GetLengthFromParsedTextMonth(int parsedValue)
		{
			return (parsedValue & MASK_MONTH_LENGTH);
		}

		/// <summary>
		/// True when bit 27 is set, which the month checks set only when a complete month name was
		/// matched.
		/// </summary>
		internal static bool CheckLongFromParsedTextMonth(int parsedValue)
		{
			return (parsedValue & MASK_MONTH_LONG) != 0;
		}

		readonly ParseOptions _opts;
		readonly LocaleNumberFormatConstants _constLocale;
		/// <summary>
		/// The culture symbols are kept as char arrays so they can be compared character by
		/// character against the input.
		/// </summary>
		readonly char[] _currency;
		readonly char[] _percent;
		//
		ICharSequenceMatcher[] _textMonthsLong;
		ICharSequenceMatcher[] _textMonthsShort;
		/// <summary>
		/// _checkEnMonth means the fixed English month names are tried first. _onlyEnMonth means
		/// matching stops after English, and the localized matchers are never built.
		/// </summary>
		readonly bool _checkEnMonth;
		readonly bool _onlyEnMonth;

		internal CellsParseTokenInspector(ParseOptions opts, LocaleNumberFormatConstants constLocale)
		{
			this._opts = opts;
			this._constLocale = constLocale;

			CultureInfo cultureInfo = constLocale.CultureInfo;
			NumberFormatInfo format = cultureInfo.NumberFormat;
			_currency = format.CurrencySymbol.ToCharArray();
			_percent = format.PercentSymbol.ToCharArray();

			// The first group of LCIDs disables the English check, so only localized names are
			// matched. The second group uses English names alone. Every other culture tries
			// English first and falls back to localized names.
			switch (cultureInfo.LCID)
			{
				case 7:
				case 16:
				case 1031:
				case 1040:
				case 2055:
				case 2064:
				case 3079:
				case 4103:
				case 5127:

					_checkEnMonth = false;
					_onlyEnMonth = false;
					break;
				case 9:
				case 1033:
				case 2057:
				case 3081:
				case 4105:
				case 5129:
				case 6153:
				case 7177:
				case 8201:
				case 9225:
				case 10249:
				case 11273:
				case 12297:
				case 13321:
				case 16393:
				case 18441:
					_checkEnMonth = true;
					_onlyEnMonth = true;
					break;
				default:
					_checkEnMonth = true;
					_onlyEnMonth = false;
					break;
			}
		}

		#region IParseTokenInspector 成员

		/// <summary>
		/// 小数点
		/// </summary>
		public virtual int CheckNumberDecimalSeparator(char[] cs, int startPos)
		{
			// 小数点位数
			return cs[startPos] == _constLocale.NumberDecimalSeparator ? 1 : 0;
		}

		/// <summary>
		/// 数字分隔
		/// </summary>
		public virtual int CheckNumberGroupSeparator(char[] cs, int startPos)
		{
			// 数字分隔 ,
			return cs[startPos] == _constLocale.NumberGroupSeparator ? 1 : 0;
		}

		/// <summary>
		/// % 百分比
		/// </summary>
		public virtual int CheckPercentSymbol(char[] cs, int startPos, bool reversed)
		{
			// In reversed mode startPos is the last character of the symbol, so it is moved back
			// to the first; a one-character symbol leaves it unchanged. Otherwise the whole symbol
			// must fit before the end of the array.
			if (reversed)
			{
				if ((startPos -= _percent.Length - 1) < 0)
				{
					return 0;
				}
			}
			else
			{
				if (startPos + _percent.Length > cs.Length)
				{
					return 0;
				}
			}

			// %
			for (int k = 0; k < _percent.Length; k++)
			{
				if (cs[k + startPos] != _percent[k])
					return 0;
			}

			// Returns the symbol length on a full match so the caller can advance past it.
			return _percent.Length;
		}

		/// <summary>
		///  $ 货币
		/// </summary>
		public virtual int CheckCurrencySymbol(char[] cs, int startPos, bool reversed)
		{
			// $
			if (reversed)
			{
				// Reversed scanning recognizes only a single euro sign; the culture symbol is not
				// checked in this direction.
				return cs[startPos] == '€' ? 1 : 0;
			}

			// These four single characters are accepted in any culture before the culture's own
			// symbol is tried.
			switch (cs[startPos])
			{
				case '$':
				case '€':
				case '￡':
				case '￥':
					return 1;
			}

			if (startPos + _currency.Length > cs.Length)
			{
				return 0;
			}

			for (int k = 0; k < _currency.Length; k++)
			{
				if (cs[k + startPos] != _currency[k])
					return 0;
			}

			return _currency.Length;
		}

		/// <summary>
		/// 日期间隔
		/// </summary>
		public virtual int CheckDateSeparator(char[] cs, int startPos)
		{
			// Precondition: startPos lies inside cs, because cs[startPos] is read before any bound
			// check. Leading spaces are skipped, and running out of input while skipping returns
			// 0.
			int counter = startPos;
			while (cs[counter] == ' ')
			{
				counter++;
				if (counter >= cs.Length)
					return 0;
			}

			// Exactly one character is accepted: '-', '/', or the locale's own date separator.
			switch (cs[counter])
			{
				case '-':
				case '/':
					break;
				default:
					if (cs[counter] != _constLocale.YmdSeparator) // the year separator
						return 0;
					break;
			}

			counter++;

			while ((counter < cs.Length) && (cs[counter] == ' '))
				counter++;

			// The count includes spaces on both sides, so the caller skips the whole separator.
			// For example, " / 5" from index 0 gives 3.
			return counter - startPos;
		}

		/// <summary>
		/// 时间
		/// </summary>
		public virtual int CheckTimeSeparator(char[] cs, int startPos)
		{
			// Same layout as CheckDateSeparator, but only the locale time separator is accepted
			// between the optional spaces.
			int counter = startPos;
			while (cs[counter] == ' ')
			{
				counter++;
				if (counter >= cs.Length)
					return 0;
			}

			// a time.
			if (cs[counter] != _constLocale.TimeSeparator)
				return 0;

			counter++;

			while ((counter < cs.Length) && (cs[counter] == ' '))
				counter++;

			return counter - startPos;
		}

		public virtual ParsedDateTimeField CheckDateTimeField(char[] cs, int startPos)
		{
			// Matches the two JapanG characters followed by at least one digit. The bound test
			// needs a character after the prefix, and a non-digit there returns null.
			if ((startPos + 2 < cs.Length)
				&& cs[startPos] == Constants.JapanG[0] && cs[startPos + 1] == Constants.JapanG[1])
			{
				startPos += 2;
				if (cs[startPos] < '0' || cs[startPos] > '9')
					return null;
				int yy = cs[startPos] - '0';
				ParsedDateTimeField field = new ParsedDateTimeField();
				field.FieldType = DateTimeFieldType.G;
				field.PrefixEnd = startPos;
				startPos++;
				while (startPos < cs.Length)
				{
					if (cs[startPos] < '0' || cs[startPos] > '9')
						break;
					yy = yy * 10 + cs[startPos] - '0';
					startPos++;
				}
				// Digits after the prefix accumulate as a decimal number and 1988 is added, so a
				// single "5" gives 1993. ValueEnd is the index after the last digit.
				field.Value = yy + 1988;
				field.ValueEnd = startPos;
				// A following 年 is consumed into SuffixEnd and quoted into the format; otherwise
				// the suffix is empty and SuffixEnd equals ValueEnd.
				if (startPos < cs.Length && cs[startPos] == '年') // with chinese
				{
					field.Format = "GGGE\"年\"";
					field.SuffixEnd = startPos + 1;
				}
				else
				{
					field.Format = "GGGE";
					field.SuffixEnd = startPos;
				}
				return field;
			}
			return null;
		}

		/// <summary>
		/// Maps one CJK unit character at startPos to its field type. The returned field sets only
		/// FieldType and SuffixEnd, which is one past that character. Any other character gives
		/// null.
		/// </summary>
		public virtual ParsedDateTimeField CheckDateTimeFieldSuffix(char[] cs, int startPos, int value)
		{
			switch (cs[startPos])
			{
				case '年':
					ParsedDateTimeField field = new ParsedDateTimeField();
					field.FieldType = DateTimeFieldType.Year;
					field.SuffixEnd = startPos + 1;
					return field;
				case '月':
					ParsedDateTimeField field1 = new ParsedDateTimeField();
					field1.FieldType = DateTimeFieldType.Month;
					field1.SuffixEnd = startPos + 1;
					return field1;
				case '日':
					ParsedDateTimeField field2 = new ParsedDateTimeField();
					field2.FieldType = DateTimeFieldType.Day;
					field2.SuffixEnd = startPos + 1;
					return field2;

				case '时':
					ParsedDateTimeField field3 = new ParsedDateTimeField();
					field3.FieldType = DateTimeFieldType.Hour;
					field3.SuffixEnd = startPos + 1;
					return field3;

				case '分':
					ParsedDateTimeField field4 = new ParsedDateTimeField();
					field4.FieldType = DateTimeFieldType.Minute;
					field4.SuffixEnd = startPos + 1;
					return field4;

				case '秒':
					ParsedDateTimeField field5 = new ParsedDateTimeField();
					field5.FieldType = DateTimeFieldType.Second;
					field5.SuffixEnd = startPos + 1;
					return field5;
			}
			return null;
		}

		/// <summary>
		/// On a match, appends an AM/PM pair in the input's case to formatBuffer and returns the
		/// length of the marker consumed. "AM" at the end or before a space appends "AM/PM" and
		/// returns 2. "a " appends "a/p" and returns 1.
		/// </summary>
		public virtual int CheckAm(char[] cs, int startPos, StringBuilder formatBuffer)
		{
			if (CheckChars(cs, startPos, Constants.ChineseAm))
			{
				formatBuffer.Append(Constants.ChineseAm);
				formatBuffer.Append('/');
				formatBuffer.Append(Constants.ChinesePm);
				return Constants.ChineseAm.Length;
			}
			else
			{
				// OR-ing with 32 folds ASCII upper case to lower, so both 'a' and 'A' pass.
				if ((cs[startPos] | 32) == 'a')
				{
					startPos++;
					if (startPos == cs.Length)
					{
						formatBuffer.Append(cs[startPos - 1]); // a
						formatBuffer.Append('/');
						formatBuffer.Append(cs[startPos - 1] == 'A' ? 'P' : 'p'); // p
						return 1;
					}
					else
					{
						switch (cs[startPos])
						{
							case 'm':
							case 'M':
								startPos++;
								// The 'm' counts only at the end of input or before a space, so
								// "amx" falls through to 0.
								if (startPos == cs.Length || cs[startPos] == ' ')
								{
									formatBuffer.Append(cs, startPos - 2, 2); // am
									formatBuffer.Append('/');
									formatBuffer.Append(cs[startPos - 2] == 'A' ? 'P' : 'p'); // p
									formatBuffer.Append(cs[startPos - 1]); // m
									return 2;
								}
								break;
							case ' ':
								formatBuffer.Append(cs[startPos - 1]); // a
								formatBuffer.Append('/');
								formatBuffer.Append(cs[startPos - 1] == 'A' ? 'P' : 'p'); // p
								return 1;
							default:
								break;
						}
					}
				}
				return 0;
			}
		}

		/// <summary>
		/// Mirror of CheckAm for the PM marker. The appended pair always starts with the AM half,
		/// e.g. "pm" appends "am/pm" and returns 2.
		/// </summary>
		public virtual int CheckPm(char[] cs, int startPos, StringBuilder formatBuffer)
		{
			if (this.CheckChars(cs, startPos, Constants.ChinesePm))
			{
				// The Chinese PM marker also writes the full pair with AM first, and it consumes
				// the PM marker's length.
				formatBuffer.Append(Constants.ChineseAm);
				formatBuffer.Append('/');
				formatBuffer.Append(Constants.ChinesePm);
				return Constants.ChinesePm.Length;
			}
			else
			{
				if ((cs[startPos] | 32) == 'p')
				{
					startPos++;
					if (startPos == cs.Length)
					{
						formatBuffer.Append(cs[startPos - 1] == 'P' ? 'A' : 'a'); // a
						formatBuffer.Append('/');
						formatBuffer.Append(cs[startPos - 1]); // p
						return 1;
					}
					switch (cs[startPos])
					{
						case 'm':
						case 'M':
							startPos++;
							if (startPos == cs.Length || cs[startPos] == ' ')
							{
								formatBuffer.Append(cs[startPos - 2] == 'P' ? 'A' : 'a'); // a
								formatBuffer.Append(cs[startPos - 1]); // m
								formatBuffer.Append('/');
								formatBuffer.Append(cs, startPos - 2, 2); // pm
								return 2;
							}
							break;
						case ' ':
							formatBuffer.Append(cs[startPos - 1] == 'P' ? 'A' : 'a'); // a
							formatBuffer.Append('/');
							formatBuffer.Append(cs[startPos - 1]); // p
							return 1;
						default:
							break;
					}
				}
				return 0;
			}
		}

		/// <summary>
		/// True only when every expected character is present from startPos. A null expected array,
		/// or one that runs past the end, gives false.
		/// </summary>
		private bool CheckChars(char[] cs, int startPos, char[] expected)
		{
			if (expected == null)
				return false;

			if (startPos + expected.Length > cs.Length)
				return false;

			for (int j = 0; j < expected.Length; j++)
			{
				if (cs[startPos + j] != expected[j])
					return false;
			}
			return true;
		}

		/// <summary>
		/// Needs at least three characters. The result packs (month &lt;&lt; 28) | matched length,
		/// plus bit 27 for a complete long name; 0 means no month.
		/// </summary>
		public virtual int CheckTextMonth(char[] cs, int startPos)
		{
			if (startPos + 3 > cs.Length)
				return 0;

			if (_checkEnMonth)
			{
				int rs = CheckEnTextMonth(cs, startPos);
				if (rs != 0)
				{
					return rs;
				}
			}

			if (_onlyEnMonth)
			{
				return 0;
			}

			// Built once per instance. The names come from formatting the 10th of each month of
			// 2000 with MMMM and MMM in the locale's culture.
			if (_textMonthsLong == null)
			{
				_textMonthsLong = new ICharSequenceMatcher[12];
				_textMonthsShort = new ICharSequenceMatcher[12];

				DateTime t = new DateTime(2000, 1, 10);
				CultureInfo ci = _constLocale.CultureInfo;
				for (int k = 0; k < 12; k++)
				{
					string fullName = t.ToString("MMMM", ci);
					_textMonthsLong[k] = CharSequenceMatcherFactory.GetCharSequenceMatcher(fullName, true);
					string shortName = t.ToString("MMM", ci);
					// A short name is kept only when it is not a three-character prefix of the
					// long name. Otherwise a partial long-name match of three or more characters
					// stands in for it.
					if (shortName.Length != 3 || !fullName.StartsWith(shortName))
					{
						_textMonthsShort[k] = CharSequenceMatcherFactory.GetCharSequenceMatcher(shortName, true);
					}
					t = t.AddMonths(1);
				}
			}

			for (int k = 0; k < 12; k++)
			{
				// Months are tried in order and the first hit wins. A complete long-name match
				// sets the long flag. A partial long-name match at least as long as the short
				// name, or a full short-name match, returns without the flag.
				int matchedCount = _textMonthsLong[k].Match(cs, startPos);
				int originalLongNameLen = _textMonthsLong[k].Size;
				if (matchedCount == originalLongNameLen)
				{
					return ((k + 1) << 28) | matchedCount | MASK_MONTH_LONG;
				}
				if (_textMonthsShort[k] != null)
				{
					int originalShortNameLen = _textMonthsShort[k].Size;
					if (matchedCount >= originalShortNameLen)
					{
						return ((k + 1) << 28) | matchedCount;
					}
					matchedCount = _textMonthsShort[k].Match(cs, startPos);
					if (matchedCount == originalShortNameLen)
					{
						return ((k + 1) << 28) | matchedCount;
					}
				}
				else if (matchedCount >= 3)
				{ // check 3 chars (en)
					// Without a separate short matcher, any long-name prefix of three or more
					// characters is accepted.
					return ((k + 1) << 28) | matchedCount;
				}
			}
			return 0;
		}

		/// <summary>
		/// Hand-coded English matcher, case-insensitive via | 32. It reads cs[startPos + 1] and
		/// cs[startPos + 2] without bound checks, relying on CheckTextMonth's three-character
		/// guard, and checks bounds only from the fourth character on. Each name is accepted from
		/// its three-letter prefix up, and the returned length grows with each further matched
		/// letter. "Febru" gives month 2 with length 5 and no long flag; "February" gives length 8
		/// with the flag.
		/// </summary>
		private int CheckEnTextMonth(char[] cs, int startPos)
		{
			switch (cs[startPos])
			{
				case 'J':
				case 'j':
					switch (cs[startPos + 1])
					{
						case 'A':
						case 'a':
							if ((cs[startPos + 2] | 32) == 'n')
							{
								if (startPos + 3 < cs.Length && ((cs[startPos + 3] | 32) == 'u'))
								{
									if (startPos + 4 < cs.Length && ((cs[startPos + 4] | 32) == 'a'))
									{
										if (startPos + 5 < cs.Length && ((cs[startPos + 5] | 32) == 'r'))
										{
											if (startPos + 6 < cs.Length && ((cs[startPos + 6] | 32) == 'y'))
											{
												return ((1 << 28) | (7) | MASK_MONTH_LONG); // en, full name
											}
											else
											{
												return ((1 << 28) | (6) | 0); // en, short name
											}
										}
										else
										{
											return ((1 << 28) | (5) | 0); // en, short name
										}
									}
									else
									{
										return ((1 << 28) | (4 | 0)); // en, short name
									}
								}
								else
								{
									return ((1 << 28) | 3 | 0); // en, short name
								}
							}
							break;
						case 'U':
						case 'u':
							switch (cs[startPos + 2])
							{
								case 'L':
								case 'l':
									// Jul and Jun share "Ju", so the third letter picks month 7 or
									// 6. A following 'y' or 'e' makes it the four-letter full
									// name.
									int huc = (7 << 28);
									if ((startPos + 3 < cs.Length && ((cs[startPos + 3] | 32) == 'y')))
									{ // July
										return huc | MASK_MONTH_LONG | 4;
									}
									else
									{ // Jul
										return huc | 0 | 3;
									}
								case 'N':
								case 'n':
									int hun = (6 << 28);
									if ((startPos + 3 < cs.Length && ((cs[startPos + 3] | 32) == 'e')))
									{ // June
										return hun | MASK_MONTH_LONG | 4;
									}
									else
									{   // Jun
										return hun | 0 | 3;
									}
								default:
									break;
							}
							break;
						default:
							break;
					}
					break;
				case 'F':
				case 'f':
					if ((cs[startPos + 1] | 32) == 'e' && (cs[startPos + 2] | 32) == 'b')
					{
						if (startPos + 3 < cs.Length && (cs[startPos + 3] | 32) == 'r')
						{
							if (startPos + 4 < cs.Length && (cs[startPos + 4] | 32) == 'u')
							{
								if (startPos + 5 < cs.Length && (cs[startPos + 5] | 32) == 'a')
								{
									if (startPos + 6 < cs.Length && (cs[startPos + 6] | 32) == 'r')
									{
										if (startPos + 7 < cs.Length && (cs[startPos + 7] | 32) == 'y')
										{
											return (2 << 28) | (8) | MASK_MONTH_LONG;
										}
										else
										{
											return (2 << 28) | 7;
										}
									}
									else
									{
										return (2 << 28) | 6;
									}
								}
								else
								{
									return (2 << 28) | 5;
								}
							}
							else
							{
								return (2 << 28) | 4;
							}
						}
						else
						{
							return (2 << 28) | 3;
						}
					}
					break;
				case 'M':
				case 'm':
					if ((cs[startPos + 1] | 32) == 'a')
					{
						switch (cs[startPos + 2])
						{
							case 'r':
							case 'R':
								if (startPos + 3 < cs.Length && (cs[startPos + 3] | 32) == 'c')
								{
									if (startPos + 4 < cs.Length && (cs[startPos + 4] | 32) == 'h')
									{
										return (3 << 28) | (5) | MASK_MONTH_LONG;
									}
									else
									{
										return (3 << 28) | (4);
									}
								}
								else
								{
									return (3 << 28) | (3);
								}
							case 'y':
							case 'Y':
								// May is always returned with length 3 and without the long flag.
								return (5 << 28) | 3;
							default:
								break;
						}
					}
					break;
				case 'A':
				case 'a':
					switch (cs[startPos + 1])
					{
						case 'p':
						case 'P':
							if (startPos + 2 < cs.Length && (cs[startPos + 2] | 32) == 'r')
							{
								if (startPos + 3 < cs.Length && (cs[startPos + 3] | 32) == 'i')
								{
									if (startPos + 4 < cs.Length && (cs[startPos + 4] | 32) == 'l')
									{
										return (4 << 28) | (5) | MASK_MONTH_LONG;
									}
									else
									{
										return (4 << 28) | 4;
									}
								}
								else
								{
									return (4 << 28) | 3;
								}
							}
							break;
						case 'u':
						case 'U':
							if (startPos + 2 < cs.Length && (cs[startPos + 2] | 32) == 'g')
							{
								if (startPos + 3 < cs.Length && (cs[startPos + 3] | 32) == 'u')
								{
									if (startPos + 4 < cs.Length && (cs[startPos + 4] | 32) == 's')
									{
										if (startPos + 5 < cs.Length && (cs[startPos + 5] | 32) == 't')
										{
											// Months 8 and up shift into the sign bit, so these
											// results are negative ints;
											// GetMonthFromParsedTextMonth still decodes them.
											return unchecked((int)((8 << 28) | (6) | MASK_MONTH_LONG));
										}
										else
										{
											return unchecked((int)((8 << 28) | (5)));
										}
									}
									else
									{
										return unchecked((int)((8 << 28) | (4)));
									}
								}
								else
								{
									return unchecked((int)((8 << 28) | (3)));
								}
							}
							break;
					}
					break;
				case 'S':
				case 's':
					if ((cs[startPos + 1] | 32) == 'e' && (cs[startPos + 2] | 32) == 'p')
					{
						if (startPos + 3 < cs.Length && (cs[startPos + 3] | 32) == 't')
						{
							if (startPos + 4 < cs.Length && (cs[startPos + 4] | 32) == 'e')
							{
								if (startPos + 5 < cs.Length && (cs[startPos + 5] | 32) == 'm')
								{
									if (startPos + 6 < cs.Length && (cs[startPos + 6] | 32) == 'b')
									{
										if (startPos + 7 < cs.Length && (cs[startPos + 7] | 32) == 'e')
										{
											if (startPos + 8 < cs.Length && (cs[startPos + 8] | 32) == 'r')
											{
												return unchecked((int)((9 << 28) | (9) | MASK_MONTH_LONG));
											}
											else
											{
												return unchecked((int)((9 << 28) | (8) | 0));
											}
										}
										else
										{
											return unchecked((int)((9 << 28) | (7) | 0));
										}
									}
									else
									{
										return unchecked((int)((9 << 28) | (6) | 0));
									}
								}
								else
								{
									return unchecked((int)((9 << 28) | (5) | 0));
								}
							}
							else
							{
								return unchecked((int)((9 << 28) | (4) | 0));
							}
						}
						else
						{
							return unchecked((int)((9 << 28) | (3) | 0));
						}
					}
					break;
				case 'O':
				case 'o':
					if ((cs[startPos + 1] | 32) == 'c' && (cs[startPos + 2] | 32) == 't')
					{
						if (startPos + 3 < cs.Length && (cs[startPos + 3] | 32) == 'o')
						{
							if (startPos + 4 < cs.Length && (cs[startPos + 4] | 32) == 'b')
							{
								if (startPos + 5 < cs.Length && (cs[startPos + 5] | 32) == 'e')
								{
									if (startPos + 6 < cs.Length && (cs[startPos + 6] | 32) == 'r')
									{
										return unchecked((int)((10 << 28) | (7) | MASK_MONTH_LONG));
									}
									else
									{
										return unchecked((int)((10 << 28) | (6) | 0));
									}
								}
								else
								{
									return unchecked((int)((10 << 28) | (5) | 0));
								}
							}
							else
							{
								return unchecked((int)((10 << 28) | (4) | 0));
							}
						}
						else
						{
							return unchecked((int)((10 << 28) | (3) | 0));
						}
					}
					break;
				case 'N':
				case 'n':
					if ((cs[startPos + 1] | 32) == 'o' && (cs[startPos + 2] | 32) == 'v')
					{
						if (startPos + 3 < cs.Length && (cs[startPos + 3] | 32) == 'e')
						{
							if (startPos + 4 < cs.Length && (cs[startPos + 4] | 32) == 'm')
							{
								if (startPos + 5 < cs.Length && (cs[startPos + 5] | 32) == 'b')
								{
									if (startPos + 6 < cs.Length && (cs[startPos + 6] | 32) == 'e')
									{
										if (startPos + 7 < cs.Length && (cs[startPos + 7] | 32) == 'r')
										{
											return unchecked((int)((11 << 28) | (8) | MASK_MONTH_LONG));
										}
										else
										{
											return unchecked((int)((11 << 28) | (7) | 0));
										}
									}
									else
									{
										return unchecked((int)((11 << 28) | (6) | 0));
									}
								}
								else
								{
									return unchecked((int)((11 << 28) | (5) | 0));
								}
							}
							else
							{
								return unchecked((int)((11 << 28) | (4) | 0));
							}
						}
						else
						{
							return unchecked((int)((11 << 28) | (3) | 0));
						}
					}
					break;
				case 'D':
				case 'd':
					if ((cs[startPos + 1] | 32) == 'e' && (cs[startPos + 2] | 32) == 'c')
					{
						if (startPos + 3 < cs.Length && (cs[startPos + 3] | 32) == 'e')
						{
							if (startPos + 4 < cs.Length && (cs[startPos + 4] | 32) == 'm')
							{
								if (startPos + 5 < cs.Length && (cs[startPos + 5] | 32) == 'b')
								{
									if (startPos + 6 < cs.Length && (cs[startPos + 6] | 32) == 'e')
									{
										if (startPos + 7 < cs.Length && (cs[startPos + 7] | 32) == 'r')
										{
											return unchecked((int)((12 << 28) | (8) | MASK_MONTH_LONG));
										}
										else
										{
											return unchecked((int)((12 << 28) | (7) | 0));
										}
									}
									else
									{
										return unchecked((int)((12 << 28) | (6) | 0));
									}
								}
								else
								{
									return unchecked((int)((12 << 28) | (5) | 0));
								}
							}
							else
							{
								return unchecked((int)((12 << 28) | (4) | 0));
							}
						}
						else
						{
							return unchecked((int)((12 << 28) | (3) | 0));
						}
					}
					break;
				default:
					break;
			}
			// Returns 0 when the first letter starts no English month, or when a prefix breaks off
			// before three letters.
			return 0;
		}

		#endregion
	}
}
