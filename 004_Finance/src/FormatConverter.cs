/*
 * Turns cell format codes into .NET format strings and renders numbers and dates with them.
 * FormatObject picks the path from the value's runtime type: numbers with a format go to
 * FormatNumber, dates to FormatDateSections, and everything else to FormatValueByCode, which
 * applies a fixed layout per numeric id. FormatNumber lets ConditionalNumberFormatter choose a
 * section. FormatNumberCore then has ParseDateFormatTokens rewrite and classify that section, and
 * passes the result to FormatFraction, a .NET date or number format, or FormatScaledNumber, which
 * uses SplitScaleByDelimiter and PrefixSuffixRegex. Date sections go through NormalizeDateFormat
 * and a DateTimeFormatInfo chosen by ContextMode. Every member is static, and none keeps state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class FormatConverter
{
	internal FormatConverter()
	{
	}

	/// <summary>
	/// Backslash-escaped runs of date letters, with each letter's runs listed from longest to
	/// shortest, followed by "@", a lone backslash, "*", "+" and one string from StringTable2.
	/// </summary>
	internal static readonly string[] EncodedLabels = new string[] { "\\mmmmm", "\\mmmm", "\\mmm", "\\mm", "\\m", "\\dddd", "\\ddd", "\\dd", "\\d", "\\ggg", "\\gg", "\\g", "\\hh", "\\h", "\\HH", "\\H", "\\nn", "\\n", "\\NN", "\\N", "\\ππ", "\\π", "\\ΠΠ", "\\Π", "\\yyyy", "\\yyy", "\\yy", "\\y", "@", "\\", "*", "+", StringTable2.fmp(1901545996) };

	internal static readonly string DefaultLabel = "\\()+-/$ })<> ^:.,₧=";

	/// <summary>
	/// Group 1 is literal text before the number pattern, group 2 a run of '#', '0', '.' and ',',
	/// and group 3 literal text after it. Neither literal part may hold a digit, so "0.00 kg"
	/// splits into "", "0.00" and " kg".
	/// </summary>
	internal static Regex PrefixSuffixRegex = new Regex("^([^\\d]*)([#0.,]+)([^\\d]*)$");

	/// <summary>
	/// Returns the format with every double- or single-quoted run removed, quotes included, so
	/// 0"kg" gives 0. An unclosed quote drops the rest of the string.
	/// </summary>
	internal static string StripQuotedLiterals(string format)
	{
		int length = format.Length;
		StringBuilder builder = new StringBuilder(length);
		for (int i = 0; i < length; i++)
		{
			char c = format[i];
			switch (c)
			{
			// The inner loop stops on the closing quote, and the outer i++ then steps past it, so
			// neither quote is copied.
			case '"':
				for (i++; i < length; i++)
				{
					if (format[i] == '"')
					{
						break;
					}
				}
				break;
			case '\'':
				for (i++; i < length; i++)
				{
					if (format[i] == '\'')
					{
						break;
					}
				}
				break;
			case '\\':
				// An escape pair is copied whole so that an escaped quote does not open a literal.
				// A backslash as the final character is copied alone.
				builder.Append(format[i++]);
				if (i < length)
				{
					builder.Append(format[i]);
				}
				break;
			default:
				builder.Append(format[i]);
				break;
			}
		}
		return builder.ToString();
	}

	/// <summary>
	/// Scans from the end for thousands delimiters that come after the last '#' or '0', and turns
	/// each one into a factor of 1000. Returns { divisor, format }, with those delimiters cut out
	/// of the format. For "#,##0,," the two trailing commas give 1000000 and "#,##0"; for 0,"k" the
	/// quoted run is skipped and the result is 1000 and 0"k".
	/// </summary>
	internal static object[] SplitScaleByDelimiter(string format, char delimiter)
	{
		int length = format.Length;
		int divisor = 1;
		int count = 0;
		object[] result = new object[]
		{
			divisor,
			format
		};
		for (int i = length - 1; i >= 0; i--)
		{
			char c = format[i];
			switch (c)
			{
			// Quoted runs are walked back to their opening quote, so delimiters inside literal
			// text are not counted.
			case '"':
				for (i--; i >= 0; i--)
				{
					if (format[i] == '"')
					{
						break;
					}
				}
				break;
			case '\'':
				for (i--; i >= 0; i--)
				{
					if (format[i] == '\'')
					{
						break;
					}
				}
				break;
			// A digit placeholder reached before any delimiter means there is no scaling.
			case '#':
			case '0':
				return result;
			default:
				// From a delimiter the scan keeps stepping left. Each further delimiter multiplies
				// the divisor by 1000, and count tracks how many characters to cut once a
				// placeholder is reached.
				if (c == delimiter)
				{
					bool repeated = false;
					divisor = 1000;
					count = 1;
					for (i--; i >= 0; i--)
					{
						c = format[i];
						if (c == '#' || c == '0')
						{
							result[0] = divisor;
							result[1] = format.Substring(0, i + 1) + format.Substring(i + count + 1);
							return result;
						}
						if (c == delimiter)
						{
							divisor *= 1000;
							count++;
							repeated = true;
						}
						else
						{
							repeated = false;
						}
						// Any other character ends the run. i is moved forward one so that the
						// outer loop, after its own i--, re-examines that same character, and the
						// pending scale is discarded.
						if (!repeated)
						{
							i++;
							divisor = 1;
							count = 0;
							break;
						}
					}
				}
				break;
			}
		}
		// Reached only when the scan runs off the start of the string; the format is returned
		// unchanged.
		result[0] = divisor;
		result[1] = format;
		return result;
	}

	internal static string PassThrough(string format)
	{
		return format;
	}

	/// <summary>
	/// Opens or closes a single-quoted literal at the end of the builder. If the builder already
	/// ends with a quote, that closing quote is removed, so the next characters extend the previous
	/// literal instead of starting a new one. Callers use it in pairs around text that must be
	/// shown verbatim.
	/// </summary>
	internal static void ToggleTrailingQuote(StringBuilder builder)
	{
		if (builder.Length > 0 && builder[builder.Length - 1] == '\'')
		{
			builder.Remove(builder.Length - 1, 1);
			return;
		}
		builder.Append('\'');
	}

	/// <summary>
	/// Rewrites a cell format code into a .NET custom format and classifies it, returning { text,
	/// category, hasLiteral }. category follows the last date, text, fraction or scientific token
	/// seen, while '#' or '0' give Number only if nothing else has been seen. hasLiteral is set by
	/// any quoted run or bracketed currency text. Bracket text after '-' is gathered separately and
	/// checked only for "SK2" at the end. mode changes letter meanings for German and Italy, and
	/// expandPadding decides whether '_' padding characters are kept.
	/// </summary>
	internal static object[] ParseDateFormatTokens(string format, ContextMode mode, bool expandPadding)
	{
		CellFormatCategory category = CellFormatCategory.None;
		int length = format.Length;
		StringBuilder builder = new StringBuilder(length);
		bool hasLiteral = false;
		StringBuilder localeBuilder = new StringBuilder(length);
		int i = 0;
		while (i < length)
		{
			char c = format[i];
			switch (c)
			{
			// A double-quoted run is copied through unchanged, quotes included; an unclosed run
			// copies the rest of the string.
			case '"':
				hasLiteral = true;
				builder.Append(format[i]);
				for (i++; i < length; i++)
				{
					builder.Append(format[i]);
					if (format[i] == '"')
					{
						break;
					}
				}
				break;
			case '\'':
				hasLiteral = true;
				builder.Append("\"");
				// Converts a '...' run into a double-quoted literal. Each quote character inside
				// becomes a literal quote, and a backslash copies the character after it. A
				// backslash as the final character ends the run and is dropped.
				while (true)
				{
					i++;
					if (i >= length)
					{
						builder.Append('"');
						break;
					}
					if (format[i] == '\'')
					{
						builder.Append('\'');
					}
					else if (format[i] == '\\' && i + 1 < length)
					{
						builder.Append(format[i + 1]);
						i++;
					}
					else
					{
						builder.Append('"');
						i--;
						break;
					}
				}
				break;
			// Sets Number only if no category has been found yet, so "mm 0" stays DateTime.
			case '#':
			case '0':
				if (category == CellFormatCategory.None)
				{
					category = CellFormatCategory.Number;
				}
				builder.Append(format[i]);
				break;
			// An asterisk is dropped; the character after it is processed normally on the next
			// pass.
			case '*':
				break;
			// A slash next to a '?' marks a fraction, as in "# ?/?"; the slash itself is always
			// copied.
			case '/':
				if (i + 1 < format.Length && format[i + 1] == '?')
				{
					category = CellFormatCategory.Fraction;
				}
				else if (i > 0 && format[i - 1] == '?')
				{
					category = CellFormatCategory.Fraction;
				}
				builder.Append(format[i]);
				break;
			// Bracket contents are never copied as they stand. After '-', characters go to
			// localeBuilder; after the first '$', characters are emitted as a single-quoted
			// literal until ']' or '-'. For [$€-407] the output gets '€' and the locale text is
			// 407, while [Red] or [h] add nothing.
			case '[':
			{
				bool inCurrency = false;
				bool inLocale = false;
				bool appended = false;
				for (i++; i < length; i++)
				{
					char current = format[i];
					if (current == ']')
					{
						break;
					}
					if (current == '-')
					{
						inLocale = true;
					}
					else if (current == '$' && !inCurrency)
					{
						inLocale = false;
						inCurrency = true;
					}
					else if (inLocale)
					{
						localeBuilder.Append(format[i]);
					}
					else if (inCurrency)
					{
						if (!appended)
						{
							appended = true;
							FormatConverter.ToggleTrailingQuote(builder);
						}
						builder.Append(format[i]);
					}
				}
				// The literal is closed and hasLiteral set only when some currency text was
				// emitted.
				if (!appended)
				{
					break;
				}
				FormatConverter.ToggleTrailingQuote(builder);
				hasLiteral = true;
				break;
			}
			case '@':
				category = CellFormatCategory.Text;
				builder.Append(format[i]);
				break;
			// An 'M' or 'm' and any lowercase 'm' characters after it form one run. The run means
			// minutes ('m') when it touches 'h', 's' or ':' on either side, and month ('M')
			// otherwise, so "h:mm" keeps "mm" and "mm/dd" gives "MM". The continue skips the
			// loop's i++ because i already points past the run.
			case 'M':
			case 'm':
			{
				category = CellFormatCategory.DateTime;
				int end;
				for (end = i + 1; end < length; end++)
				{
					if (format[end] != 'm')
					{
						break;
					}
				}
				char token;
				if ((i > 0 && FormatConverter.IsTimeUnitChar(format[i - 1])) || (end < length && FormatConverter.IsTimeUnitChar(format[end])))
				{
					token = 'm';
				}
				else
				{
					token = 'M';
				}
				builder.Append(token, end - i);
				i = end;
				continue;
			}
			// '_' and the character after it are consumed together. The pair is dropped unless
			// expandPadding is set, in which case the second character is emitted as a quoted
			// literal. A '_' at the very end is dropped.
			case '_':
				if (i == length - 1)
				{
					break;
				}
				if (expandPadding)
				{
					FormatConverter.ToggleTrailingQuote(builder);
					builder.Append(format[i + 1]);
					FormatConverter.ToggleTrailingQuote(builder);
				}
				i++;
				break;
			// Hour letters become 'H'. A repeated 'h' is dropped unless ':' follows it, so "hh:mm"
			// gives "HH:mm" while a lone "hh" gives "H". A later AM/PM marker turns the 'H'
			// characters already written into 'h'.
			case 'H':
			case 'h':
				category = CellFormatCategory.DateTime;
				if (i == 0 || format[i - 1] != 'h' || (i < format.Length - 1 && format[i + 1] == ':'))
				{
					builder.Append('H');
				}
				break;
			// In German mode 'G' or 'g' is written as a day letter; otherwise it is copied.
			case 'G':
			case 'g':
				if (mode == ContextMode.German)
				{
					category = CellFormatCategory.DateTime;
					builder.Append('d');
					break;
				}
				builder.Append(format[i]);
				// All six letters from i+1 to i+6 must match to mark the section as Text and copy
				// the next six characters.
				if (i + 6 < length && ((format[i + 1] | ' ') == 'e' && (format[i + 2] | ' ') == 'n' && (format[i + 3] | ' ') == 'e' && (format[i + 4] | ' ') == 'r' && (format[i + 5] | ' ') == 'a' && (format[i + 6] | ' ') == 'l'))
				{
					category = CellFormatCategory.Text;
					builder.Append(format, i + 1, 6);
				}
				break;
			// In Italy mode 'T' means day and 'J' means year; in other modes both are copied as
			// plain letters.
			case 'T':
				if (mode == ContextMode.Italy)
				{
					category = CellFormatCategory.DateTime;
					builder.Append('d');
				}
				else
				{
					builder.Append('T');
				}
				break;
			case 'J':
				if (mode == ContextMode.Italy)
				{
					category = CellFormatCategory.DateTime;
					builder.Append('y');
				}
				else
				{
					builder.Append('J');
				}
				break;
			case 'D':
			case 'd':
				category = CellFormatCategory.DateTime;
				builder.Append('d');
				break;
			case 'Y':
			case 'y':
				category = CellFormatCategory.DateTime;
				builder.Append('y');
				break;
			case 'A':
			case 'a':
			{
				// Counts the run of adjacent lowercase 'a' characters from here. Three gives
				// "ddd", four or more gives "dddd", and i then skips count-1
				// characters.
				if (format.Length - i >= 3)
				{
					int count = 1;
					for (int j = i + 1; j < format.Length; j++)
					{
						if (format[j] == 'a')
						{
							count++;
						}
						else
						{
							break;
						}
					}
					if (count >= 3)
					{
						category = CellFormatCategory.DateTime;
						if (count == 3)
						{
							builder.Append("ddd");
						}
						else
						{
							builder.Append("dddd");
						}
						i += count - 1;
						break;
					}
				}
				// "AM/PM" after the 'A' or 'a' becomes "tt", and every 'H' already written becomes
				// 'h', which switches earlier hours to 12-hour form: "h:mm AM/PM" gives "h:mm tt".
				// In Italy mode this is skipped when the whole format starts with "a", though the
				// five characters are still consumed.
				if (format.Length > i + 4 && format[i + 1] == 'M' && format[i + 2] == '/' && format[i + 3] == 'P' && format[i + 4] == 'M')
				{
					if (mode == ContextMode.Italy)
					{
						category = CellFormatCategory.DateTime;
						if (!format.StartsWith("a"))
						{
							builder.Append("tt");
							builder.Replace('H', 'h');
						}
					}
					else
					{
						builder.Append("tt");
						builder.Replace('H', 'h');
						category = CellFormatCategory.DateTime;
					}
					i += 4;
					break;
				}
				// In German mode a lone 'a' is written as 'y'.
				if (mode == ContextMode.German)
				{
					category = CellFormatCategory.DateTime;
					builder.Append('y');
					break;
				}
				builder.Append(format[i]);
				break;
			}
			// A backslash before a space, '-', '/' or an en dash is dropped, and that character is
			// handled on the next pass. Before a single quote, both characters are copied and the
			// quote is skipped, so it does not open a literal. Any other escape keeps the
			// backslash and lets the next pass handle the escaped character. A trailing backslash
			// is dropped.
			case '\\':
				if (i + 1 >= length)
				{
					break;
				}
				switch (format[i + 1])
				{
				case ' ':
				case '-':
				case '/':
				case '–':
					break;
				case '\'':
					builder.Append(format[i]);
					builder.Append(format[i + 1]);
					i++;
					break;
				default:
					builder.Append(format[i]);
					break;
				}
				break;
			// An 'E' right after '#', '.' or '0' marks scientific notation and is written as 'E'.
			// A '+' after it is skipped, so "0.00E+00" becomes "0.00E00". Anywhere else the letter
			// is copied.
			case 'E':
			case 'e':
				if (i > 0)
				{
					char previous = format[i - 1];
					if (previous == '#' || previous == '.' || previous == '0')
					{
						category = CellFormatCategory.Scientific;
						builder.Append('E');
						if (i + 1 < length && format[i + 1] == '+')
						{
							i++;
						}
					}
					else
					{
						builder.Append(format[i]);
					}
				}
				else
				{
					builder.Append(format[i]);
				}
				break;
			default:
				builder.Append(format[i]);
				break;
			}
			i++;
		}
		// Question-mark placeholders matter only to FormatFraction, so they are removed for every
		// other category.
		if (category != CellFormatCategory.Fraction)
		{
			builder.Replace("?", string.Empty);
		}
		string text = builder.ToString();
		string locale = localeBuilder.ToString();
		// In Italy mode, when the collected locale text is exactly "SK2", any "AM/PM" in the
		// output is lowered to "am/pm".
		if (mode == ContextMode.Italy && locale == "SK2")
		{
			text = text.Replace("AM/PM", "am/pm");
		}
		return new object[]
		{
			text,
			category,
			hasLiteral
		};
	}

	/// <summary>
	/// Rewrites a date format code into a .NET pattern for FormatDateSection. Letters are handled
	/// as in ParseDateFormatTokens, but no category is tracked, brackets are copied as plain
	/// characters, and '_' always drops itself and the next character. localized is set only when a
	/// run of three or more 'a' characters became a day-name pattern; FormatDateSection uses it to
	/// choose the Russian culture.
	/// </summary>
	internal static string NormalizeDateFormat(string format, ContextMode mode, out bool localized)
	{
		int length = format.Length;
		StringBuilder builder = new StringBuilder(length);
		localized = false;
		int i = 0;
		while (i < length)
		{
			char c = format[i];
			switch (c)
			{
			case '"':
				builder.Append(format[i]);
				for (i++; i < length; i++)
				{
					builder.Append(format[i]);
					if (format[i] == '"')
					{
						break;
					}
				}
				break;
			case 'M':
			case 'm':
			{
				int end;
				for (end = i + 1; end < length; end++)
				{
					if (format[end] != 'm')
					{
						break;
					}
				}
				char token;
				if ((i > 0 && FormatConverter.IsTimeUnitChar(format[i - 1])) || (end < length && FormatConverter.IsTimeUnitChar(format[end])))
				{
					token = 'm';
				}
				else
				{
					token = 'M';
				}
				builder.Append(token, end - i);
				i = end;
				continue;
			}
			case '_':
				if (i == length - 1)
				{
					break;
				}
				i++;
				break;
			case 'H':
			case 'h':
				if (i == 0 || format[i - 1] != 'h' || (i < format.Length - 1 && format[i + 1] == ':'))
				{
					builder.Append('H');
				}
				break;
			case 'G':
			case 'g':
				if (mode == ContextMode.German)
				{
					builder.Append('d');
				}
				else
				{
					builder.Append(format[i]);
				}
				break;
			case 'T':
				if (mode == ContextMode.Italy)
				{
					builder.Append('d');
				}
				else
				{
					builder.Append('T');
				}
				break;
			case 'J':
				if (mode == ContextMode.Italy)
				{
					builder.Append('y');
				}
				else
				{
					builder.Append('J');
				}
				break;
			case 'D':
			case 'd':
				builder.Append('d');
				break;
			case 'Y':
			case 'y':
				builder.Append('y');
				break;
			case 'A':
			case 'a':
			{
				if (format.Length - i >= 3)
				{
					int count = 1;
					for (int j = i + 1; j < format.Length; j++)
					{
						if (format[j] == 'a')
						{
							count++;
						}
						else
						{
							break;
						}
					}
					if (count >= 3)
					{
						if (count == 3)
						{
							builder.Append("ddd");
						}
						else
						{
							builder.Append("dddd");
						}
						i += count - 1;
						localized = true;
						break;
					}
				}
				if (format.Length > i + 4 && format[i + 1] == 'M' && format[i + 2] == '/' && format[i + 3] == 'P' && format[i + 4] == 'M')
				{
					if (mode == ContextMode.Italy)
					{
						if (!format.StartsWith("a"))
						{
							builder.Append("tt");
							builder.Replace('H', 'h');
						}
					}
					else
					{
						builder.Append("tt");
						builder.Replace('H', 'h');
					}
					i += 4;
					break;
				}
				if (mode == ContextMode.German)
				{
					builder.Append('y');
					break;
				}
				builder.Append(format[i]);
				break;
			}
			case '\'':
				builder.Append("\"");
				while (true)
				{
					i++;
					if (i >= length)
					{
						builder.Append('"');
						break;
					}
					if (format[i] == '\'')
					{
						builder.Append('\'');
					}
					else if (format[i] == '\\' && i + 1 < length)
					{
						builder.Append(format[i + 1]);
						i++;
					}
					else
					{
						builder.Append('"');
						i--;
						break;
					}
				}
				break;
			// In Hong Kong mode 'B' or 'b' maps to year and the character 'ด' maps to month; in
			// other modes they are copied.
			case 'B':
			case 'b':
				if (mode == ContextMode.HongKong)
				{
					builder.Append('y');
				}
				else
				{
					builder.Append(format[i]);
				}
				break;
			case 'ด':
				if (mode == ContextMode.HongKong)
				{
					builder.Append('M');
				}
				else
				{
					builder.Append(format[i]);
				}
				break;
			// Unlike in ParseDateFormatTokens, the backslash is dropped before a single quote, so
			// that quote opens a literal on the next pass. It is also dropped before '-' and '/',
			// and kept before anything else.
			case '\\':
			{
				if (i + 1 >= length)
				{
					break;
				}
				char next = format[i + 1];
				if (next != '\'' && next != '-' && next != '/')
				{
					builder.Append(format[i]);
				}
				break;
			}
			case '*':
				break;
			default:
				builder.Append(format[i]);
				break;
			}
			i++;
		}
		string text = builder.ToString();
		// Here the "SK2" check looks at the start of the rewritten text, not at a bracket locale.
		if (mode == ContextMode.Italy && text.StartsWith("SK2"))
		{
			text = text.Replace("AM/PM", "am/pm");
		}
		return text;
	}

	/// <summary>
	/// True for the characters that make a neighbouring 'm' mean minutes.
	/// </summary>
	internal static bool IsTimeUnitChar(char c)
	{
		return c == 'h' || c == 's' || c == ':';
	}

	/// <summary>
	/// Renders a value with a built-in layout chosen by formatId; FormatObject falls back to it.
	/// Int32 and Double values are first widened into number, while any other type leaves number at
	/// 0. Such other types matter only for the date ids, which cast the value to DateTime. negated
	/// feeds the layouts that show negatives in parentheses. An id that matches no case returns
	/// null.
	/// </summary>
	internal static string FormatValueByCode(int formatId, string format, object value, TypeCode typeCode, bool date1904, ContextMode mode, CultureInfo culture, bool adjustWidth)
	{
		string result = null;
		if (culture == null)
		{
			culture = CultureInfo.CurrentCulture;
		}
		double number = 0.0;
		int integer = 0;
		switch (typeCode)
		{
		case TypeCode.Int32:
			number = (double)((int)value);
			break;
		case TypeCode.Double:
			number = (double)value;
			break;
		}
		double negated = -number;
		switch (formatId)
		{
		case 0:
			switch (typeCode)
			{
			case TypeCode.Int32:
				integer = (int)value;
				result = integer.ToString();
				break;
			case TypeCode.Double:
				number = (double)value;
				// Values above 1E+11 use the default ToString. With adjustWidth, a value whose
				// magnitude exceeds 1 gets 10 - digits decimal places, where digits is the integer
				// part's digit count minus one, plus one for a minus sign. For 1234.56789, digits
				// is 3 and the pattern is "0." plus seven '#', which gives 1234.56789. When no
				// places remain, "0.###" is used.
				if (format == null || format == string.Empty)
				{
					if (number > 1E+11)
					{
						return number.ToString();
					}
					if (adjustWidth)
					{
						double absolute = Math.Abs(number);
						if (absolute > 1.0)
						{
							int digits = (int)Math.Log10((double)((int)absolute));
							if (number < 0.0)
							{
								digits++;
							}
							int decimals = 10 - digits;
							if (decimals > 0)
							{
								StringBuilder pattern = new StringBuilder(10);
								pattern.Append("0.");
								for (int i = 0; i < decimals; i++)
								{
									pattern.Append('#');
								}
								return number.ToString(pattern.ToString());
							}
						}
					}
					result = number.ToString("0.###");
				}
				else
				{
					result = FormatConverter.FormatNumber(format, number, date1904, false);
				}
				break;
			}
			break;
		case 49:
			switch (typeCode)
			{
			case TypeCode.Int32:
				integer = (int)value;
				result = integer.ToString();
				break;
			case TypeCode.Double:
				number = (double)value;
				if (culture != null)
				{
					result = number.ToString(StringTable2.fmp(1901545690), culture);
				}
				else
				{
					result = number.ToString();
				}
				break;
			}
			break;
		case 1:
			result = number.ToString(StringTable2.fmp(1901582280));
			break;
		case 2:
			result = number.ToString("0.00");
			break;
		case 3:
			result = number.ToString(StringTable2.fmp(1901545699));
			break;
		case 4:
			result = number.ToString(StringTable2.fmp(1901545711));
			break;
		case 5:
		case 6:
			// With no format, positive amounts get the current culture's currency symbol in front,
			// and zero or negative amounts are put in parentheses using the magnitude. A supplied
			// format goes through FormatNumber instead.
			if (format == null || format == string.Empty)
			{
				if (number > 0.0)
				{
					result = NumberFormatInfo.CurrentInfo.CurrencySymbol + number.ToString(StringTable2.fmp(1901545699));
				}
				else
				{
					result = "(" + NumberFormatInfo.CurrentInfo.CurrencySymbol + negated.ToString(StringTable2.fmp(1901545699)) + ")";
				}
			}
			else
			{
				result = FormatConverter.FormatNumber(format, number, date1904, adjustWidth);
			}
			break;
		case 7:
		case 8:
			if (format == null || format == string.Empty)
			{
				if (number > 0.0)
				{
					result = NumberFormatInfo.CurrentInfo.CurrencySymbol + number.ToString(StringTable2.fmp(1901545711));
				}
				else
				{
					result = "(" + NumberFormatInfo.CurrentInfo.CurrencySymbol + negated.ToString(StringTable2.fmp(1901545711)) + ")";
				}
			}
			else
			{
				result = FormatConverter.FormatNumber(format, number, date1904, adjustWidth);
			}
			break;
		case 9:
			result = number.ToString("0%");
			break;
		case 10:
			result = number.ToString("0.00%");
			break;
		// Int32 values are widened to double so both types share FormatDouble.
		case 11:
			switch (typeCode)
			{
			case TypeCode.Int32:
				integer = (int)value;
				result = FormatConverter.FormatDouble((double)integer, "0.0####E+###", "#,##0.######");
				break;
			case TypeCode.Double:
				number = (double)value;
				result = FormatConverter.FormatDouble(number, "0.0####E+###", "#,##0.######");
				break;
			}
			break;
		// Integers print with a StringTable2 pattern, and doubles become a fraction with up to
		// one-digit denominators; id 13 allows two digits.
		case 12:
			switch (typeCode)
			{
			case TypeCode.Int32:
				integer = (int)value;
				result = integer.ToString(StringTable2.fmp(1901582280));
				break;
			case TypeCode.Double:
				number = (double)value;
				result = FormatConverter.FormatFraction("# ?/?", number);
				break;
			}
			break;
		case 13:
			switch (typeCode)
			{
			case TypeCode.Int32:
				integer = (int)value;
				result = integer.ToString(StringTable2.fmp(1901582280));
				break;
			case TypeCode.Double:
				number = (double)value;
				result = FormatConverter.FormatFraction("# ??/??", number);
				break;
			}
			break;
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
		case 21:
		case 22:
		case 27:
		case 28:
		case 29:
		case 30:
		case 31:
		case 32:
		case 33:
		case 34:
		case 35:
		case 36:
		case 45:
		case 46:
		case 47:
		case 50:
		case 51:
		case 52:
		case 53:
		case 54:
		case 55:
		case 56:
		case 57:
		case 58:
		{
			DateTime dateTime;
			switch (typeCode)
			{
			case TypeCode.Int32:
				integer = (int)value;
				dateTime = DateConverter.ewy((double)integer, date1904);
				break;
			case TypeCode.Double:
				number = (double)value;
				dateTime = DateConverter.ewy(number, date1904);
				break;
			default:
				dateTime = (DateTime)value;
				break;
			}
			// Ids 14 and 22 get their pattern from NumberDateFormatter by mode. For 15, 16 and 18,
			// Italy mode uses the given culture with a single-digit day or hour; the other fixed
			// patterns use the invariant culture.
			switch (formatId)
			{
			case 14:
				return dateTime.ToString(NumberDateFormatter.GetPattern(14, (int)mode));
			case 15:
				if (mode == ContextMode.Italy)
				{
					return dateTime.ToString("d-MMM-yy", culture);
				}
				return dateTime.ToString("dd-MMM-yy", CultureInfo.InvariantCulture);
			case 16:
				if (mode == ContextMode.Italy)
				{
					return dateTime.ToString("d-MMM", culture);
				}
				return dateTime.ToString("dd-MMM", CultureInfo.InvariantCulture);
			case 17:
				return dateTime.ToString("MMM-yy", CultureInfo.InvariantCulture);
			case 18:
				if (mode == ContextMode.Italy)
				{
					return dateTime.ToString("h:mm tt", culture);
				}
				return dateTime.ToString("hh:mm tt", CultureInfo.InvariantCulture);
			case 19:
				return dateTime.ToString("h:mm:ss tt", CultureInfo.InvariantCulture);
			case 20:
				return dateTime.ToString("HH:mm", CultureInfo.InvariantCulture);
			case 21:
				return dateTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
			case 22:
				return dateTime.ToString(NumberDateFormatter.GetPattern(22, (int)mode));
			case 27:
			case 36:
			case 50:
			case 52:
			case 57:
				result = dateTime.ToString(StringTable2.fmp(1901557744));
				break;
			case 28:
			case 29:
			case 51:
			case 53:
			case 54:
			case 58:
				result = dateTime.ToString(StringTable2.fmp(1901557728));
				break;
			case 30:
				result = dateTime.ToString("mm-ss");
				break;
			case 31:
				result = dateTime.ToString("[h]:mm:ss");
				break;
			case 32:
				result = dateTime.ToString("[hh]:mm");
				break;
			case 33:
				result = dateTime.ToString("yy-dd-MM");
				break;
			case 34:
			case 55:
				result = dateTime.ToString("h:mm");
				break;
			case 35:
			case 56:
				result = dateTime.ToString("H:mm:ss");
				break;
			case 45:
				result = dateTime.ToString(StringTable2.fmp(1901557619));
				break;
			case 46:
			{
				// The hour total is the double that DateConverter.ewy returns for the date, times
				// 24 and truncated, followed by the minutes and seconds from a StringTable2
				// pattern.
				double days = DateConverter.ewy(dateTime, date1904);
				result = (int)(days * 24.0) + ":" + dateTime.ToString(StringTable2.fmp(1901557619));
				break;
			}
			case 47:
				result = dateTime.ToString("mmss.0");
				break;
			default:
				return ((DateTime)value).ToString();
			}
			break;
		}
		case 23:
		case 24:
			// Only negative values are shown in parentheses.
			if (number >= 0.0)
			{
				result = number.ToString(StringTable2.fmp(1901545699));
			}
			else
			{
				result = "(" + negated.ToString(StringTable2.fmp(1901545699)) + ")";
			}
			break;
		case 25:
		case 26:
			if (number >= 0.0)
			{
				result = number.ToString(StringTable2.fmp(1901545711));
			}
			else
			{
				result = "(" + negated.ToString(StringTable2.fmp(1901545711)) + ")";
			}
			break;
		// These .NET section patterns show negatives in parentheses without a minus sign, so under
		// comma grouping -1234 gives (1,234).
		case 37:
		case 38:
			result = number.ToString("#,##0;(#,##0)");
			break;
		case 39:
		case 40:
			result = number.ToString("#,##0.00;(#,##0.00)");
			break;
		// Positive values use a StringTable2 pattern, exact zero gets a fixed StringTable2 string,
		// and negatives show their magnitude in parentheses. Ids 42 and 44 add the currency symbol
		// and '*' in front, and ids 43 and 44 use two decimals.
		case 41:
			if (number > 0.0)
			{
				result = number.ToString(StringTable2.fmp(1901545699));
			}
			else if (number == 0.0)
			{
				result = StringTable2.fmp(1901582745);
			}
			else
			{
				result = negated.ToString("(#,##0)");
			}
			break;
		case 42:
			if (number > 0.0)
			{
				result = NumberFormatInfo.CurrentInfo.CurrencySymbol + "*" + number.ToString(StringTable2.fmp(1901545699));
			}
			else if (number == 0.0)
			{
				result = StringTable2.fmp(1901582745);
			}
			else
			{
				result = NumberFormatInfo.CurrentInfo.CurrencySymbol + "*" + negated.ToString("(#,##0)");
			}
			break;
		case 43:
			if (number > 0.0)
			{
				result = number.ToString(StringTable2.fmp(1901545711));
			}
			else if (number == 0.0)
			{
				result = StringTable2.fmp(1901582745);
			}
			else
			{
				result = negated.ToString("(#,##0.00)");
			}
			break;
		case 44:
			if (number > 0.0)
			{
				result = NumberFormatInfo.CurrentInfo.CurrencySymbol + "*" + number.ToString(StringTable2.fmp(1901545711));
			}
			else if (number == 0.0)
			{
				result = StringTable2.fmp(1901582745);
			}
			else
			{
				result = NumberFormatInfo.CurrentInfo.CurrencySymbol + "*" + negated.ToString("(#,##0.00)");
			}
			break;
		// Both types go through FormatDouble with the grouped one-decimal pattern.
		case 48:
			switch (typeCode)
			{
			case TypeCode.Int32:
				integer = (int)value;
				result = FormatConverter.FormatDouble((double)integer, "##,##0.0", "0.0E+0");
				break;
			case TypeCode.Double:
				number = (double)value;
				result = FormatConverter.FormatDouble(number, "##,##0.0", "0.0E+0");
				break;
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// Only the first ';'-separated section is used for a date; with no ';', the whole format is
	/// that section.
	/// </summary>
	internal static string FormatDateSections(string format, DateTime value, ContextMode mode, bool date1904)
	{
		string[] sections = format.Split(new char[]
		{
			';'
		});
		if (sections.Length == 1)
		{
			return FormatConverter.FormatDateSection(format, value, mode, date1904);
		}
		return FormatConverter.FormatDateSection(sections[0], value, mode, date1904);
	}

	/// <summary>
	/// An empty section gives an empty string, and a normalized format of exactly "PA1" gives
	/// year/month/day. Without "am/pm", the pattern is applied with a culture chosen by mode,
	/// Russian only when localized was set. Otherwise the text from "am/pm" to the first '0'
	/// selects a special case, and with no '0' the default DateTime string is returned.
	/// </summary>
	private static string FormatDateSection(string format, DateTime value, ContextMode mode, bool date1904)
	{
		if (format == null || format == string.Empty)
		{
			return string.Empty;
		}
		bool localized;
		format = FormatConverter.NormalizeDateFormat(format, mode, out localized);
		if (format == "PA1")
		{
			return value.ToString("yyyy/MM/dd");
		}
		int markerIndex = format.IndexOf("am/pm");
		if (markerIndex == -1)
		{
			System.Globalization.DateTimeFormatInfo dateTimeFormatInfo = null;
			switch (mode)
			{
			case ContextMode.German:
				dateTimeFormatInfo = new CultureInfo("de-DE", false).DateTimeFormat;
				break;
			case ContextMode.HongKong:
				dateTimeFormatInfo = new CultureInfo("zh-HK", false).DateTimeFormat;
				break;
			case ContextMode.Italy:
				dateTimeFormatInfo = new CultureInfo("it-IT", false).DateTimeFormat;
				break;
			case ContextMode.Russia:
				if (localized)
				{
					dateTimeFormatInfo = new CultureInfo("ru-RU", false).DateTimeFormat;
				}
				else
				{
					dateTimeFormatInfo = System.Globalization.DateTimeFormatInfo.InvariantInfo;
				}
				break;
			case ContextMode.Slovak:
				dateTimeFormatInfo = new CultureInfo("sk-SK", false).DateTimeFormat;
				break;
			default:
				dateTimeFormatInfo = System.Globalization.DateTimeFormatInfo.InvariantInfo;
				break;
			}
			return value.ToString(format, dateTimeFormatInfo);
		}
		int zeroIndex = format.IndexOf('0');
		if (zeroIndex == -1)
		{
			return value.ToString();
		}
		// When the character after the marker is an hour letter and the '0' sits right after it,
		// the text before the marker and the text after the '0' are formatted normally, and the
		// total hour count is written between them.
		if (zeroIndex - markerIndex == 2 && (format[markerIndex + 1] == 'h' || format[markerIndex + 1] == 'H'))
		{
			StringBuilder builder = new StringBuilder();
			if (markerIndex != 0)
			{
				builder.Append(value.ToString(format.Substring(0, markerIndex), System.Globalization.DateTimeFormatInfo.InvariantInfo));
			}
			builder.Append(((int)(DateConverter.ewy(value, date1904) * 24.0)).ToString(System.Globalization.DateTimeFormatInfo.InvariantInfo));
			if (zeroIndex != format.Length - 1)
			{
				builder.Append(value.ToString(format.Substring(zeroIndex + 1), System.Globalization.DateTimeFormatInfo.InvariantInfo));
			}
			return builder.ToString();
		}
		// prefix is the text strictly between the marker and the '0'. That whole span, marker and
		// '0' included, is cut from the format before the remaining pattern is applied with the
		// current culture.
		string prefix = format.Substring(markerIndex + 1, zeroIndex - markerIndex - 1);
		format = format.Remove(markerIndex, zeroIndex - markerIndex + 1);
		// With prefix "SK" and remaining "A/P", the result joins the first character of a
		// StringTable2 pattern's output, a fixed StringTable2 string and the value formatted with
		// "\pm".
		if (prefix == "SK" && format == "A/P")
		{
			return value.ToString(StringTable2.fmp(1901546357))[0] + StringTable2.fmp(1901582745) + value.ToString("\\pm");
		}
		return value.ToString(format, System.Globalization.DateTimeFormatInfo.CurrentInfo);
	}

	/// <summary>
	/// ConditionalNumberFormatter.FormatValue takes value by ref and returns the section to apply,
	/// so any change it makes to value is what FormatNumberCore formats.
	/// </summary>
	internal static string FormatNumber(string format, double value, bool date1904, bool expandPadding)
	{
		string sectionFormat = ConditionalNumberFormatter.FormatValue(ref value, format);
		return FormatConverter.FormatNumberCore(sectionFormat, value, date1904, expandPadding);
	}

	private static string FormatNumberCore(string format, double value, bool date1904, bool expandPadding)
	{
		if (format == null || format == string.Empty)
		{
			return string.Empty;
		}
		// The section is always rewritten in UnitedStates mode, whatever the caller's mode.
		object[] parsed = FormatConverter.ParseDateFormatTokens(format, ContextMode.UnitedStates, expandPadding);
		format = (string)parsed[0];
		CellFormatCategory category = (CellFormatCategory)parsed[1];
		bool hasLiteral = (bool)parsed[2];
		switch (category)
		{
		// No placeholder was found, so the format is all literal text. Backslashes and double
		// quotes are removed, and the rest is returned without the value.
		case CellFormatCategory.None:
			format = format.Replace("\\", null);
			format = format.Replace("\"", null);
			return format;
		// Text returns the value's default string, and DateTime formats the date that
		// DateConverter.ewy makes from the value.
		case CellFormatCategory.Text:
			return value.ToString();
		case CellFormatCategory.Fraction:
			return FormatConverter.FormatFraction(format, value);
		case CellFormatCategory.Scientific:
			return value.ToString(format);
		case CellFormatCategory.DateTime:
			return DateConverter.ewy(value, date1904).ToString(format);
		default:
			// Number formats with double-quoted literals are split at the quotes. Text inside
			// quotes is copied, each stretch before a quote is formatted by FormatScaledNumber,
			// and start marks where the next numeric stretch begins.
			if (hasLiteral)
			{
				StringBuilder builder = new StringBuilder();
				int start = 0;
				for (int i = 0; i < format.Length; i++)
				{
					if (format[i] == '"')
					{
						if (start < i)
						{
							builder.Append(FormatConverter.FormatScaledNumber(format.Substring(start, i - start), value, hasLiteral));
						}
						i++;
						while (i < format.Length)
						{
							if (format[i] == '"')
							{
								start = i + 1;
								break;
							}
							builder.Append(format[i]);
							i++;
						}
					}
				}
				// The final stretch is formatted with the magnitude, and a '-' is put at the very
				// front, so "$"0 with -3 gives -$3. Stretches before a literal use the signed
				// value, so 0" kg" with -5 gives -5 kg.
				if (start < format.Length)
				{
					if (value < 0.0)
					{
						builder.Insert(0, '-');
						builder.Append(FormatConverter.FormatScaledNumber(format.Substring(start), -value, hasLiteral));
					}
					else
					{
						builder.Append(FormatConverter.FormatScaledNumber(format.Substring(start), value, hasLiteral));
					}
				}
				return builder.ToString();
			}
			return FormatConverter.FormatScaledNumber(format, value, hasLiteral);
		}
	}

	/// <summary>
	/// Thousands scaling comes first: trailing delimiters divide the value and the stripped format
	/// is used, so "0," turns 1234567 into 1235. A format that matches PrefixSuffixRegex then has
	/// its outer text placed verbatim around the formatted number part; any other format is
	/// formatted whole by .NET.
	/// </summary>
	internal static string FormatScaledNumber(string format, double value, bool hasLiteral)
	{
		object[] scale = FormatConverter.SplitScaleByDelimiter(format, ',');
		int divisor = (int)scale[0];
		if (divisor > 1)
		{
			value /= (double)divisor;
			format = (string)scale[1];
		}
		format = FormatConverter.PassThrough(format);
		Match match = FormatConverter.PrefixSuffixRegex.Match(format);
		if (match.Success)
		{
			return match.Groups[1].Value + value.ToString(match.Groups[2].Value) + match.Groups[3].Value;
		}
		return value.ToString(format);
	}

	/// <summary>
	/// Negatives recurse on their magnitude. The text before the first space is the whole-number
	/// pattern; without a space there is no whole part, and the numerator absorbs it, so "?/4" with
	/// 2.5 gives 10/4.
	/// </summary>
	private static string FormatFraction(string format, double value)
	{
		if (value < 0.0)
		{
			return "-" + FormatConverter.FormatFraction(format, -value);
		}
		int spaceIndex = format.IndexOf(' ');
		string wholeFormat = null;
		// Negative values are formatted by magnitude with a leading sign, so value is not
		// negative here and Floor gives the whole part.
		double whole = Math.Floor(value);
		double fraction = value - whole;
		if (spaceIndex != -1)
		{
			wholeFormat = format.Substring(0, spaceIndex);
			format = format.Substring(spaceIndex + 1);
		}
		StringBuilder builder = new StringBuilder();
		if (whole == value)
		{
			if (wholeFormat != null)
			{
				return value.ToString(wholeFormat);
			}
			return value.ToString(StringTable2.fmp(1901582280));
		}
		else
		{
			if (wholeFormat != null)
			{
				builder.Append(whole.ToString(wholeFormat));
				builder.Append(' ');
				value -= whole;
			}
			string[] parts = format.Split(new char[]
			{
				'/'
			});
			if (parts.Length == 1)
			{
				return builder.ToString();
			}
			int numerator = 0;
			int denominator = 2;
			// With a fixed denominator, the numerator is the remainder times the denominator,
			// rounded half up. With "# ?/8", 2.3 leaves 0.3, and 0.3*8+0.5 truncates to 2, giving
			// "2 2/8". A numerator equal to the denominator rounds up to the next whole number,
			// and zero leaves only the whole part.
			if (parts[1].IndexOf('?') == -1)
			{
				denominator = int.Parse(parts[1]);
				numerator = (int)(value * (double)denominator + 0.5);
				if (numerator == denominator)
				{
					return (whole + 1.0).ToString(wholeFormat);
				}
				if (numerator == 0)
				{
					return builder.ToString();
				}
				builder.Append(numerator);
				builder.Append('/');
				builder.Append(parts[1]);
				return builder.ToString();
			}
			else
			{
				// Each denominator from 2 up to one less than 10 to the power of the denominator
				// part's length is tried. The one whose multiple of the fractional part lies
				// closest to a whole number wins, and ties keep the smaller. For 0.75 with "?/?",
				// 2 and 3 leave 0.5 and 0.25 and 4 leaves 0, giving 3/4. An empty denominator part
				// skips the search and keeps 2.
				int limit = (int)Math.Pow(10.0, (double)parts[1].Length);
				double bestError = 1.0;
				double error = bestError;
				for (int i = 2; i < limit; i++)
				{
					error = fraction * (double)i;
					error -= (double)((int)error);
					if (error < 0.5)
					{
						if (error < bestError)
						{
							bestError = error;
							denominator = i;
						}
					}
					else
					{
						error = 1.0 - error;
						if (error < bestError)
						{
							bestError = error;
							denominator = i;
						}
					}
				}
				numerator = (int)(value * (double)denominator + 0.5);
				// A zero numerator gives just the whole part, or a fixed StringTable2 string when
				// there is no whole pattern.
				if (numerator == 0)
				{
					if (wholeFormat != null)
					{
						return builder.ToString();
					}
					return StringTable2.fmp(1901582280);
				}
				builder.Append(numerator);
				builder.Append('/');
				builder.Append(denominator);
				return builder.ToString();
			}
		}
	}

	/// <summary>
	/// value must not be null, since its runtime type picks the path. With a non-empty format,
	/// Double and Int32 go through FormatNumber and DateTime through FormatDateSections. Everything
	/// else, and any value with no format, goes to FormatValueByCode.
	/// </summary>
	internal static string FormatObject(int formatId, string format, object value, bool date1904, ContextMode mode, CultureInfo culture, bool adjustWidth)
	{
		TypeCode typeCode = Type.GetTypeCode(value.GetType());
		if (format != null && format != string.Empty)
		{
			switch (typeCode)
			{
			case TypeCode.Double:
				return FormatConverter.FormatNumber(format, (double)value, date1904, adjustWidth);
			case TypeCode.Int32:
				return FormatConverter.FormatNumber(format, (double)((int)value), date1904, adjustWidth);
			case TypeCode.DateTime:
				return FormatConverter.FormatDateSections(format, (DateTime)value, mode, date1904);
			}
		}
		return FormatConverter.FormatValueByCode(formatId, format, value, typeCode, date1904, mode, culture, adjustWidth);
	}

	/// <summary>
	/// Formats with the first pattern under the current culture.
	/// </summary>
	internal static string FormatDouble(double value, string format, string alternateFormat)
	{
		return value.ToString(format);
	}
}
