/*
 * Supports cell number and date format handling, and also holds one workbook part writer and one
 * state holder. CellFormatHelper2 maps three-character codes through a string table and converts
 * format strings between the invariant separators and the workbook culture's separators. It does
 * this by scanning characters one by one and handing date tokens to a formatter chosen by LCID. It
 * also builds zero-padded numbers and ISO 8601 timestamps in a StringBuilder. WebExtensionWriter
 * writes one web extension as XML in a fixed element order, and ComponentState2 keeps three flags
 * that its own methods can only set.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using Aspose.Cells.WebExtensions;

internal sealed class CellFormatHelper2
{
	/// <summary>
	/// Returns a mapped string for each recognised three-character code and one shared fallback
	/// string otherwise; null or wrong-length input also gets the fallback. The switch on the first
	/// character only narrows which entries are compared, so a new code must be added under the
	/// case for its first letter.
	/// </summary>
	internal static string NormalizeCode(string c)
	{
		if (c == null || c.Length != 3)
		{
			return StringTable.GetString(-301351161);
		}
		switch (c[0])
		{
		case 'C':
			if (c == StringTable.GetString(-301451039))
			{
				return StringTable.GetString(-301450757);
			}
			if (c == StringTable.GetString(-301451041))
			{
				return StringTable.GetString(-301450949);
			}
			break;
		case 'G':
			if (c == StringTable.GetString(-301451051))
			{
				return StringTable.GetString(-301450766);
			}
			break;
		case 'E':
			if (c == StringTable.GetString(-301451069))
			{
				return StringTable.GetString(-301450769);
			}
			break;
		case 'U':
			if (c == StringTable.GetString(-301451207))
			{
				return StringTable.GetString(-301450778);
			}
			break;
		case 'A':
			if (c == StringTable.GetString(-301451209))
			{
				return StringTable.GetString(-301450799);
			}
			break;
		case 'B':
			if (c == StringTable.GetString(-301451219))
			{
				return StringTable.GetString(-301450801);
			}
			break;
		case 'H':
			if (c == StringTable.GetString(-301451237))
			{
				return StringTable.GetString(-301450959);
			}
			break;
		case 'I':
			if (c == StringTable.GetString(-301451247))
			{
				return StringTable.GetString(-301450961);
			}
			if (c == StringTable.GetString(-301451249))
			{
				return StringTable.GetString(-301450970);
			}
			break;
		case 'J':
			if (c == StringTable.GetString(-301451259))
			{
				return StringTable.GetString(-301450979);
			}
			break;
		case 'K':
			if (c == StringTable.GetString(-301451149))
			{
				return StringTable.GetString(-301451000);
			}
			break;
		case 'M':
			if (c == StringTable.GetString(-301451159))
			{
				return StringTable.GetString(-301451001);
			}
			break;
		case 'N':
			if (c == StringTable.GetString(-301451161))
			{
				return StringTable.GetString(-301450894);
			}
			break;
		case 'P':
			if (c == StringTable.GetString(-301451171))
			{
				return StringTable.GetString(-301450904);
			}
			break;
		case 'T':
			if (c == StringTable.GetString(-301451189))
			{
				return StringTable.GetString(-301450907);
			}
			if (c == StringTable.GetString(-301451199))
			{
				return StringTable.GetString(-301450916);
			}
			break;
		case 'V':
			if (c == StringTable.GetString(-301450817))
			{
				return StringTable.GetString(-301450929);
			}
			break;
		case 'X':
			if (c == StringTable.GetString(-301450827))
			{
				return StringTable.GetString(-301450938);
			}
			if (c == StringTable.GetString(-301450845))
			{
				return StringTable.GetString(-301449549);
			}
			if (c == StringTable.GetString(-301450855))
			{
				return StringTable.GetString(-301449559);
			}
			if (c == StringTable.GetString(-301450857))
			{
				return StringTable.GetString(-301449576);
			}
			if (c == StringTable.GetString(-301450867))
			{
				return StringTable.GetString(-301449579);
			}
			break;
		}
		return StringTable.GetString(-301351161);
	}

	/// <summary>
	/// Converts to UTC before formatting, so a Local or Unspecified value is shifted by the
	/// machine's offset; the invariant culture keeps the output independent of the thread culture.
	/// </summary>
	internal static string FormatUtcInvariant(DateTime c)
	{
		return c.ToUniversalTime().ToString(StringTable.GetString(-301449587), CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Returns the first parser's result whenever it parses to non-null. Otherwise the second
	/// parser's style is returned only when it passes the date check using the format's date flag,
	/// and null is returned in every other case.
	/// </summary>
	public static CellItem TryFindStyle(string c, ChartFormat e)
	{
		FirstStyleParser firstParser = e.GetFirstStyleParser();
		bool flag = firstParser.ParseObject(c) != null;
		CellItem result;
		if (flag)
		{
			result = firstParser.GetResult();
		}
		else
		{
			SecondStyleParser secondParser = e.GetSecondStyleParser();
			bool flag2 = secondParser.ParseObject(c) != null;
			if (flag2)
			{
				ParsedStyle parsedStyle = secondParser.GetParsedStyle();
				bool flag3 = parsedStyle.IsValidDate(e.GetDateFlag());
				if (flag3)
				{
					result = parsedStyle;
					return result;
				}
			}
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Forwards to the format's ConvertValue with the value and name swapped in order and false as
	/// the third argument.
	/// </summary>
	public static ConvertedValue ConvertValueByName(object c, string e, ChartFormat g)
	{
		return g.ConvertValue(e, c, false);
	}

	public static ConvertedValue ConvertValueById(object c, int e, ChartFormat g)
	{
		return g.ConvertValue(e, c);
	}

	/// <summary>
	/// No format provider is passed, so the current thread culture supplies names while the pattern
	/// comes from the format settings.
	/// </summary>
	public static string FormatDate(DateTime c, ChartFormat e)
	{
		return c.ToString(e.GetFormatSettings().GetDateTimePattern());
	}

	/// <summary>
	/// Rewrites a format string's separators in one direction: with g true, from the culture's
	/// decimal, group and date separators to '.', ',' and '/', and with g false the reverse.
	/// Setting i also replaces '/' inside date sections. Single-character swaps edit array in
	/// place, while formatters may append runs to stringBuilder and report a flush, after which
	/// start marks the first uncopied index.
	/// </summary>
	public static string ApplyDateFormat(string c, ChartFormat e, bool g, bool i)
	{
		FormatSettings settings = e.GetFormatSettings();
		bool isCustom = !settings.IsDefaultCulture();
		int lcid = e.GetLcid();
		BaseFormatter formatter = null;
		bool hasFormatter;
		// Picks a formatter from the LCID. Any LCID not listed gets none, and the main loop then
		// advances with CharSkipper.
		switch (lcid)
		{
		case 6:
		case 1030:
			hasFormatter = true;
			formatter = new DayFormatter();
			break;
		case 7:
		case 1031:
		case 2055:
		case 3079:
		case 4103:
		case 5127:
			hasFormatter = true;
			formatter = new DateTokenParser();
			break;
		case 4:
		case 17:
		case 1028:
		case 1041:
		case 2052:
		case 3076:
		case 4100:
		case 5124:
		case 31748:
			hasFormatter = true;
			formatter = new PatternScanner();
			break;
		case 10:
		case 3082:
			hasFormatter = true;
			formatter = new AmPmScanner();
			break;
		case 12:
		case 1036:
		case 2060:
		case 4108:
			hasFormatter = true;
			formatter = new MinuteFormatter();
			break;
		case 14:
		case 1038:
			hasFormatter = true;
			formatter = new CharMatcher();
			break;
		case 16:
		case 1040:
		case 2064:
			hasFormatter = true;
			formatter = new AmPmFormatter();
			break;
		case 25:
		case 35:
		case 1049:
		case 1059:
		case 1092:
			hasFormatter = true;
			formatter = new ElapsedTimeFormatter();
			break;
		default:
			// A default culture with no slash work to do (i false, or no '/' in c) has nothing to
			// translate, so the input is returned untouched.
			if (!isCustom && (!i || c.IndexOf('/') < 0))
			{
				return c;
			}
			hasFormatter = false;
			break;
		}
		char sourceDecimal;
		char sourceGroup;
		char sourceDateSeparator;
		char targetDecimal;
		char targetGroup;
		char targetDateSeparator;
		// Source is what is read from c and target is what is written. For example, with g true a
		// culture whose decimal is ',' has each ',' it treats as a decimal turned into '.'.
		if (g)
		{
			sourceDecimal = settings.GetDecimalSeparator();
			sourceGroup = settings.GetGroupSeparator();
			sourceDateSeparator = settings.GetDateSeparator();
			targetDecimal = '.';
			targetGroup = ',';
			targetDateSeparator = '/';
		}
		else
		{
			sourceDecimal = '.';
			sourceGroup = ',';
			sourceDateSeparator = '/';
			targetDecimal = settings.GetDecimalSeparator();
			targetGroup = settings.GetGroupSeparator();
			targetDateSeparator = settings.GetDateSeparator();
		}
		char[] array = c.ToCharArray();
		// Capacity is doubled because formatters and slash replacement can lengthen the output.
		StringBuilder stringBuilder = new StringBuilder(array.Length << 1);
		// decimalDone stops decimal handling for the rest of a section, inNumber marks a digit
		// run, inDate marks a seen date token, and decimalIndex is the output position of a
		// rewritten decimal or -1.
		bool decimalDone = false;
		bool inNumber = false;
		bool inDate = false;
		int decimalIndex = -1;
		int num = 0;
		int start = 0;
		bool changed = false;
		while (num < array.Length)
		{
			char ch = array[num];
			// Separators are translated only for a non-default culture; otherwise only G/g and A/a
			// tokens are skipped whole before the general formatter step.
			if (isCustom)
			{
				switch (ch)
				{
				// A ';' starts a new section. A decimal rewritten outside a still-open digit run
				// is restored, either in stringBuilder or in array, depending on whether its
				// position was already flushed.
				case ';':
					if (inNumber)
					{
						inNumber = false;
					}
					else if (decimalIndex > -1)
					{
						if (decimalIndex < stringBuilder.Length)
						{
							stringBuilder[decimalIndex] = sourceDecimal;
						}
						else
						{
							array[start + decimalIndex - stringBuilder.Length] = sourceDecimal;
						}
					}
					decimalDone = false;
					inDate = false;
					decimalIndex = -1;
					num++;
					continue;
				case '#':
				case '0':
					if (decimalDone || inNumber)
					{
						num++;
						continue;
					}
					inNumber = true;
					// The first '#' or '0' of a run checks the character before it, because a
					// source decimal there (for example ",00" with source ',' and target '.')
					// would otherwise never be seen by the in-run decimal branch.
					if (num == 0 || sourceDecimal == targetDecimal || array[num - 1] != sourceDecimal)
					{
						num++;
						continue;
					}
					if (start < num)
					{
						// With uncopied text pending, the decimal's eventual output position is
						// the builder length plus its offset from start; otherwise it was the last
						// flushed character and is patched in the builder.
						decimalIndex = stringBuilder.Length + num - start - 1;
						array[num - 1] = targetDecimal;
					}
					else
					{
						decimalIndex = stringBuilder.Length - 1;
						stringBuilder[decimalIndex] = targetDecimal;
					}
					changed = true;
					num++;
					continue;
				case 'D':
				case 'H':
				case 'M':
				case 'S':
				case 'Y':
				case 'd':
				case 'h':
				case 'm':
				case 's':
				case 'y':
					if (hasFormatter)
					{
						// The formatter packs the consumed length and its flags into one int that
						// FormatOutcome decodes. A flush means it has appended the pending text,
						// so start moves past the consumed token.
						int dateOutcome = g ? formatter.ParseForward(array, num, array.Length, start, stringBuilder) : formatter.ParseBackward(array, num, array.Length, start, stringBuilder);
						if (!FormatOutcome.IsNumberPart(dateOutcome))
						{
							inDate = true;
							inNumber = false;
							decimalDone = true;
						}
						num += FormatOutcome.GetLength(dateOutcome);
						if (FormatOutcome.IsFlushed(dateOutcome))
						{
							changed = true;
							start = num;
						}
						else if (!changed && FormatOutcome.IsChanged(dateOutcome))
						{
							changed = true;
						}
						continue;
					}
					inDate = true;
					inNumber = false;
					decimalDone = true;
					num++;
					continue;
				case 'G':
				case 'g':
					// A literal word beginning with G/g is skipped whole, so its letters are not
					// read as date letters.
					int literalLength = MatchLiteralToken(array, num, array.Length, lcid);
					if (literalLength > 0)
					{
						num += literalLength;
						continue;
					}
					if (hasFormatter)
					{
						int eraOutcome = g ? formatter.ParseForward(array, num, array.Length, start, stringBuilder) : formatter.ParseBackward(array, num, array.Length, start, stringBuilder);
						if (!FormatOutcome.IsNumberPart(eraOutcome))
						{
							inDate = true;
							inNumber = false;
							decimalDone = true;
						}
						num += FormatOutcome.GetLength(eraOutcome);
						if (FormatOutcome.IsFlushed(eraOutcome))
						{
							changed = true;
							start = num;
						}
						else if (!changed && FormatOutcome.IsChanged(eraOutcome))
						{
							changed = true;
						}
						continue;
					}
					inDate = true;
					inNumber = false;
					decimalDone = true;
					num++;
					continue;
				case 'A':
				case 'a':
					// An A/a token matched here counts as date content and turns off decimal
					// handling for the section.
					int partLength = MatchDatePart(array, num, array.Length);
					if (partLength >= 1)
					{
						num += partLength;
						inDate = true;
						inNumber = false;
						decimalDone = true;
						continue;
					}
					break;
				default:
					// Inside a date section with i set, '/' becomes a string-table literal after
					// pending text is flushed. Otherwise the source date separator is swapped in
					// place.
					if (inDate)
					{
						if (i && array[num] == '/')
						{
							if (start < num)
							{
								stringBuilder.Append(array, start, num - start);
							}
							stringBuilder.Append(StringTable.GetString(-301449496));
							changed = true;
							num++;
							start = num;
							continue;
						}
						if (array[num] == sourceDateSeparator)
						{
							if (targetDateSeparator != sourceDateSeparator)
							{
								array[num] = targetDateSeparator;
								changed = true;
							}
							num++;
							continue;
						}
						break;
					}
					if (!inNumber)
					{
						break;
					}
					// A second decimal in one run ends the number. The first one is rewritten and
					// its output position kept, so it can be reverted if the section later turns
					// out to hold a date.
					if (array[num] == sourceDecimal || (hasFormatter && g && formatter.IsDecimalSeparator(array[num])))
					{
						if (decimalIndex > -1)
						{
							decimalDone = true;
							inNumber = false;
							num++;
							continue;
						}
						if (sourceDecimal == targetDecimal)
						{
							num++;
							continue;
						}
						if (start < num)
						{
							decimalIndex = stringBuilder.Length + num - start;
							array[num] = targetDecimal;
						}
						else
						{
							decimalIndex = stringBuilder.Length;
							array[num] = targetDecimal;
						}
						changed = true;
						num++;
						continue;
					}
					if (hasFormatter && g)
					{
						// In the to-invariant direction, the formatter may also consume
						// culture-specific characters found inside a number.
						int specialOutcome = formatter.ScanSpecial(array, num, array.Length, start, stringBuilder);
						int specialLength = FormatOutcome.GetLength(specialOutcome);
						if (specialLength > 0)
						{
							num += specialLength;
							if (FormatOutcome.IsFlushed(specialOutcome))
							{
								changed = true;
								start = num;
							}
							else if (!changed && FormatOutcome.IsChanged(specialOutcome))
							{
								changed = true;
							}
							continue;
						}
					}
					if (array[num] == sourceGroup)
					{
						if (sourceGroup != targetGroup)
						{
							array[num] = targetGroup;
							changed = true;
						}
						num++;
						continue;
					}
					break;
				}
			}
			else
			{
				switch (ch)
				{
				case 'G':
				case 'g':
					int tokenLength = MatchLiteralToken(array, num, array.Length, lcid);
					if (tokenLength > 0)
					{
						num += tokenLength;
						continue;
					}
					break;
				case 'A':
				case 'a':
					int amPmLength = MatchDatePart(array, num, array.Length);
					if (amPmLength >= 1)
					{
						num += amPmLength;
						continue;
					}
					break;
				}
			}
			// Any character not consumed above reaches this step. Without a formatter, num becomes
			// whatever index CharSkipper returns; with one, the formatter consumes text and may
			// mark it as a date token.
			if (!hasFormatter)
			{
				num = CharSkipper.Skip(array, num, array.Length);
			}
			else
			{
				int outcome;
				if (g)
				{
					outcome = formatter.ParseForward(array, num, array.Length, start, stringBuilder);
				}
				else
				{
					outcome = formatter.ParseBackward(array, num, array.Length, start, stringBuilder);
				}
				num += FormatOutcome.GetLength(outcome);
				if (FormatOutcome.IsFlushed(outcome))
				{
					changed = true;
					start = num;
				}
				else if (!changed && FormatOutcome.IsChanged(outcome))
				{
					changed = true;
				}
				if (isCustom && FormatOutcome.IsDateToken(outcome))
				{
					inDate = true;
					inNumber = false;
					decimalDone = true;
				}
			}
		}
		// Without edits, c is returned as is. If start never moved, nothing was flushed and the
		// edited array alone is the result; otherwise the uncopied tail is appended after the
		// builder contents.
		if (!changed)
		{
			return c;
		}
		if (start < 1)
		{
			return new string(array);
		}
		if (start < array.Length)
		{
			stringBuilder.Append(array, start, array.Length - start);
		}
		// A decimal rewritten in the final section that was later marked as date content is put
		// back to the source separator.
		if (decimalDone && decimalIndex > -1)
		{
			stringBuilder[decimalIndex] = sourceDecimal;
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns 7 when the six characters after e match fixed letters case-insensitively, since OR
	/// with a space lowercases ASCII letters. Returns 6 when the locale shares 2052's primary
	/// language and a slash plus four fixed characters follow, and -1 otherwise. The character at e
	/// is already matched by the caller.
	/// </summary>
	internal static int MatchLiteralToken(char[] c, int e, int g, int i)
	{
		bool flag = e + 6 < c.Length && (c[e + 1] | ' ') == 101 && (c[e + 2] | ' ') == 110 && (c[e + 3] | ' ') == 101 && (c[e + 4] | ' ') == 114 && (c[e + 5] | ' ') == 97 && (c[e + 6] | ' ') == 108;
		int result;
		if (flag)
		{
			result = 7;
		}
		else
		{
			bool flag2 = LocaleCodeMapper.MatchesPrimaryLanguage(2052, i) && e + 5 < c.Length && c[e + 1] == '/' && c[e + 2] == 36890u && c[e + 3] == 29992u && c[e + 4] == 26684u && c[e + 5] == 24335u;
			if (flag2)
			{
				result = 6;
			}
			else
			{
				result = -1;
			}
		}
		return result;
	}

	/// <summary>
	/// Matches two token shapes after a first letter checked by the caller, with letters compared
	/// case-insensitively. It returns 5 for a five-character form with '/' third and 3 for a
	/// three-character form with '/' second, and -1 otherwise. When fewer than five characters
	/// remain, only the short form is tried.
	/// </summary>
	internal static int MatchDatePart(char[] c, int e, int g)
	{
		if (e + 4 < c.Length)
		{
			bool flag = c[e + 2] == '/';
			if (flag)
			{
				bool flag2 = (c[e + 1] | ' ') == 109 && (c[e + 3] | ' ') == 112 && (c[e + 4] | ' ') == 109;
				if (flag2)
				{
					return 5;
				}
			}
			else
			{
				bool flag3 = c[e + 1] == '/' && (c[e + 2] | ' ') == 112;
				if (flag3)
				{
					return 3;
				}
			}
		}
		else
		{
			bool flag4 = e + 2 < c.Length && c[e + 1] == '/' && (c[e + 2] | ' ') == 112;
			if (flag4)
			{
				return 3;
			}
		}
		return -1;
	}

	/// <summary>
	/// Uses the same default-culture test that lets ApplyDateFormat return its input untouched.
	/// </summary>
	internal static bool UsesDefaultCulture(Aspose.Cells.WorkbookSettings c)
	{
		return c.GetFormatContext().GetFormatSettings().IsDefaultCulture();
	}

	/// <summary>
	/// Appends c and left-pads its digits with zeros to width e; for negative c, one leading
	/// character is kept ahead of the padding. For example, if c's text is the single digit 7 and e
	/// is 2, the shortfall is 1 and '0' is inserted before it. A number already wider than e is
	/// left unpadded.
	/// </summary>
	public static void AppendPaddedNumber(int c, int e, StringBuilder g)
	{
		int length = g.Length;
		g.Append(NumberFormatter.ToText(c));
		bool flag = c < 0;
		if (flag)
		{
			length++;
		}
		// e becomes the shortfall, which is the target width minus the characters just appended,
		// not counting the sign.
		e -= g.Length - length;
		switch (e)
		{
		case 0:
			break;
		case 1:
			g.Insert(length, '0');
			return;
		case 2:
			g.Insert(length, StringTable.GetString(-301416388));
			return;
		case 3:
			g.Insert(length, StringTable.GetString(-301416405));
			return;
		case 4:
			g.Insert(length, StringTable.GetString(-301449497));
			return;
		case 5:
			g.Insert(length, StringTable.GetString(-301449508));
			return;
		case 6:
			g.Insert(length, StringTable.GetString(-301449528));
			return;
		case 7:
			g.Insert(length, StringTable.GetString(-301449669));
			return;
		case 8:
			g.Insert(length, StringTable.GetString(-301449675));
			return;
		case 9:
			g.Insert(length, StringTable.GetString(-301449690));
			return;
		case 10:
			g.Insert(length, StringTable.GetString(-301449706));
			return;
		default:
		{
			bool flag2 = e >= 0;
			if (flag2)
			{
				// For shortfalls above ten, the digits are cut off, zeros are appended one by one
				// and the digits re-appended; a negative shortfall leaves the text as it is.
				string value = g.ToString(length, g.Length - length);
				g.Length = length;
				while (e > 0)
				{
					g.Append('0');
					e--;
				}
				g.Append(value);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Writes the fields as given, with no UTC conversion, so callers must pass a UTC value for the
	/// trailing 'Z' to hold.
	/// </summary>
	public static void AppendIso8601(DateTime c, StringBuilder e)
	{
		CellFormatHelper2.AppendPaddedNumber(c.Year, 4, e);
		e.Append('-');
		CellFormatHelper2.AppendPaddedNumber(c.Month, 2, e);
		e.Append('-');
		CellFormatHelper2.AppendPaddedNumber(c.Day, 2, e);
		e.Append('T');
		CellFormatHelper2.AppendPaddedNumber(c.Hour, 2, e);
		e.Append(':');
		CellFormatHelper2.AppendPaddedNumber(c.Minute, 2, e);
		e.Append(':');
		CellFormatHelper2.AppendPaddedNumber(c.Second, 2, e);
		e.Append('Z');
	}

	/// <summary>
	/// Same fields with no separators, giving fourteen characters for a four-digit year, then 'Z'.
	/// </summary>
	public static void AppendCompactIso8601(DateTime c, StringBuilder e)
	{
		CellFormatHelper2.AppendPaddedNumber(c.Year, 4, e);
		CellFormatHelper2.AppendPaddedNumber(c.Month, 2, e);
		CellFormatHelper2.AppendPaddedNumber(c.Day, 2, e);
		CellFormatHelper2.AppendPaddedNumber(c.Hour, 2, e);
		CellFormatHelper2.AppendPaddedNumber(c.Minute, 2, e);
		CellFormatHelper2.AppendPaddedNumber(c.Second, 2, e);
		e.Append('Z');
	}

	/// <summary>
	/// IndexOf rejects strings with no '@' and accepts one at index 0. Otherwise CharSkipper
	/// decides the positions to look at, and true is returned only when one of them holds '@'; a
	/// null c throws at IndexOf.
	/// </summary>
	public static bool ContainsAtSign(string c)
	{
		int num = c.IndexOf('@');
		bool result;
		if (num < 0)
		{
			result = false;
		}
		else
		{
			bool flag = num == 0;
			if (flag)
			{
				result = true;
			}
			else
			{
				char[] array = c.ToCharArray();
				num = 0;
				while (true)
				{
					num = CharSkipper.Skip(array, num, array.Length);
					bool flag2 = num >= array.Length;
					if (flag2)
					{
						break;
					}
					bool flag3 = array[num] == '@';
					if (flag3)
					{
						return true;
					}
				}
				result = false;
			}
		}
		return result;
	}
}
/// <summary>
/// The constructor keeps the export context, the extension and an optional reference id; the id is
/// used only by the snapshot element.
/// </summary>
internal sealed class WebExtensionWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private WebExtension webExtension;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string referenceId;

	internal WebExtensionWriter(ExportContext7 c, WebExtension e, string g)
	{
		this.context = c;
		this.webExtension = e;
		this.referenceId = g;
	}

	/// <summary>
	/// The root gets three attributes: the second wraps the extension Id between two string-table
	/// pieces, and the third is the document value. The extension's reference, dependency list,
	/// properties, bindings and snapshot then follow as children in that order before the root's
	/// end tag.
	/// </summary>
	internal override void WriteXml(XmlStreamWriter c)
	{
		c.WriteDeclaration();
		c.WriteSimpleElement(StringTable.GetString(-301169654));
		c.WriteEscapedAttribute(StringTable.GetString(-301105259), StringTable.GetString(-301105549));
		c.WriteEscapedAttribute(StringTable.GetString(-301379500), StringTable.GetString(-301353930) + this.webExtension.Id + StringTable.GetString(-301353898));
		c.WriteEscapedAttribute(StringTable.GetString(-301104747), this.context.Document.GetValue());
		this.WriteReference(c, this.webExtension.Reference);
		this.WriteReferenceList(c);
		this.WriteProperties(c);
		this.WriteBindings(c);
		this.WriteSnapshot(c);
		c.WriteFullEndElement();
		c.WriteNewLineIfIndented();
	}

	private void WriteReference(XmlStreamWriter c, WebExtensionReference e)
	{
		c.WriteSimpleElement(StringTable.GetString(-301169540));
		c.WriteEscapedAttribute(StringTable.GetString(-301379500), e.Id);
		c.WriteEscapedAttribute(StringTable.GetString(-301424990), e.Version);
		c.WriteEscapedAttribute(StringTable.GetString(-301169567), e.StoreName);
		c.WriteEscapedAttribute(StringTable.GetString(-301169571), WebExtensionWriter.GetStoreTypeName(e.StoreType));
		c.WriteFullEndElement();
	}

	/// <summary>
	/// Any store type not listed falls back to the same name as SPCatalog.
	/// </summary>
	private static string GetStoreTypeName(WebExtensionStoreType c)
	{
		switch (c)
		{
		case WebExtensionStoreType.OMEX:
			return StringTable.GetString(-301169587);
		case WebExtensionStoreType.SPCatalog:
			return StringTable.GetString(-301169222);
		case WebExtensionStoreType.SPApp:
			return StringTable.GetString(-301169238);
		case WebExtensionStoreType.Exchange:
			return StringTable.GetString(-301355253);
		case WebExtensionStoreType.FileSystem:
			return StringTable.GetString(-301169242);
		case WebExtensionStoreType.Registry:
			return StringTable.GetString(-301169259);
		case WebExtensionStoreType.ExCatalog:
			return StringTable.GetString(-301169274);
		default:
			return StringTable.GetString(-301169222);
		}
	}

	/// <summary>
	/// The list element is written even when dependencies is null, giving an empty element.
	/// </summary>
	private void WriteReferenceList(XmlStreamWriter c)
	{
		c.WriteSimpleElement(StringTable.GetString(-301169162));
		bool flag = this.webExtension.dependencies != null;
		if (flag)
		{
			foreach (WebExtensionReference webExtensionReference in this.webExtension.dependencies)
			{
				this.WriteReference(c, webExtensionReference);
			}
		}
		c.WriteFullEndElement();
	}

	/// <summary>
	/// Like the reference list, this element is written even when empty, with one child per
	/// property holding name and value attributes.
	/// </summary>
	private void WriteProperties(XmlStreamWriter c)
	{
		c.WriteSimpleElement(StringTable.GetString(-301169199));
		bool flag = this.webExtension.properties != null;
		if (flag)
		{
			foreach (WebExtensionProperty webExtensionProperty in this.webExtension.properties)
			{
				c.WriteSimpleElement(StringTable.GetString(-301169211));
				c.WriteEscapedAttribute(StringTable.GetString(-301357850), webExtensionProperty.Name);
				c.WriteEscapedAttribute(StringTable.GetString(-301358120), webExtensionProperty.Value);
				c.WriteFullEndElement();
			}
		}
		c.WriteFullEndElement();
	}

	/// <summary>
	/// Each binding becomes a child carrying its id, type and binding extension value.
	/// </summary>
	private void WriteBindings(XmlStreamWriter c)
	{
		c.WriteSimpleElement(StringTable.GetString(-301169365));
		bool flag = this.webExtension.bindings != null;
		if (flag)
		{
			foreach (WebExtensionBinding webExtensionBinding in this.webExtension.bindings)
			{
				c.WriteSimpleElement(StringTable.GetString(-301169383));
				c.WriteEscapedAttribute(StringTable.GetString(-301379500), webExtensionBinding.Id);
				c.WriteEscapedAttribute(StringTable.GetString(-301357884), webExtensionBinding.Type);
				c.WriteEscapedAttribute(StringTable.GetString(-301169400), webExtensionBinding.bindingExtension);
				c.WriteFullEndElement();
			}
		}
		c.WriteFullEndElement();
	}

	/// <summary>
	/// The element is always written; its attribute appears only when the constructor received a
	/// non-null reference id.
	/// </summary>
	private void WriteSnapshot(XmlStreamWriter c)
	{
		c.WriteSimpleElement(StringTable.GetString(-301169285));
		bool flag = this.referenceId != null;
		if (flag)
		{
			c.WriteEscapedAttribute(StringTable.GetString(-301105037), this.referenceId);
		}
		c.WriteFullEndElement();
	}
}
/// <summary>
/// The three flags start false, and the class's methods only set them to true.
/// </summary>
internal sealed class ComponentState2 : StateBase
{
	/// <summary>
	/// Read once from the string table when the type is initialised.
	/// </summary>
	internal static readonly string Identifier = StringTable.GetString(-301830634);

	private bool initialized;

	private bool dirty;

	private bool closed;

	internal bool IsInitialized()
	{
		return this.initialized;
	}

	internal void MarkInitialized()
	{
		this.initialized = true;
	}

	internal bool IsDirty()
	{
		return this.dirty;
	}

	internal void MarkDirty()
	{
		this.dirty = true;
	}

	internal bool IsClosed()
	{
		return this.closed;
	}

	internal void MarkClosed()
	{
		this.closed = true;
	}
}
