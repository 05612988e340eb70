/*
 * Builds a date string from a pattern such as "dd/mm/yyyy" and a source holding brace-wrapped
 * values such as "{5}{3}{24}". The pattern is split into runs of one directive letter (H, M, d, m,
 * y) and literal text. When the source has at least one brace group per directive, the value-based
 * FormatPart formats the groups in token order, with one retry after swapping the year and day
 * values if a month check fails. With fewer groups, the position-based FormatPart slices
 * fixed-width digits from the source text instead. Failures reach the caller as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo.Text;

namespace DraneZo
{
	internal sealed partial class DateFormatter2 : GroupingFormatter
	{
		/// <summary>
		/// Twelve pairs of StringTable5 keys: LookupName compares a lowered value with the first
		/// key's text and returns the second key's text. MonthNameKeys plays the same role for
		/// "mmmm".
		/// </summary>
		private static readonly int[,] ShortMonthNameKeys = new int[,]
		{
			{ -844184071, -844183969 },
			{ -844184171, -844183963 },
			{ -844666210, -844183957 },
			{ -844184165, -844183951 },
			{ -844666456, -844184057 },
			{ -844184177, -844184051 },
			{ -844184159, -844184045 },
			{ -844184137, -844184039 },
			{ -844727017, -844184017 },
			{ -844184131, -844184011 },
			{ -844183997, -844184005 },
			{ -844183991, -844183871 }
		};

		private static readonly int[,] MonthNameKeys = new int[,]
		{
			{ -844183844, -844183704 },
			{ -844183824, -844183686 },
			{ -844183901, -844183797 },
			{ -844183881, -844183777 },
			{ -844666456, -844184057 },
			{ -844183877, -844183773 },
			{ -844183744, -844183768 },
			{ -844183723, -844183747 },
			{ -844183720, -844183616 },
			{ -844183826, -844183600 },
			{ -844183935, -844183582 },
			{ -844183918, -844183565 }
		};

		internal static string FormatDate(string pattern, string source)
		{
			// Null or empty input gives an empty string, not an exception.
			if (string.IsNullOrEmpty(pattern) || string.IsNullOrEmpty(source))
			{
				return string.Empty;
			}
			// A group is braces around digits or d, m, y, h, s letters, matched
			// case-insensitively. Each value is the text inside the braces.
			MatchCollection matchCollection = RegexManager.CreateRegex("\\{(\\d|[dDmMyYhHsS])+\\}", RegexOptions.IgnoreCase).Matches(source);
			if (matchCollection.Count > 0)
			{
				int directiveCount;
				// For example, "dd/mm/yyyy" gives the tokens dd, /, mm, /, yyyy and directiveCount
				// 3.
				string[] tokens = DateFormatter2.Tokenize(pattern, out directiveCount);
				// Groups beyond directiveCount are ignored, because TryFormat reads one value per
				// directive token, in order.
				if (matchCollection.Count >= directiveCount)
				{
					string[] values = new string[matchCollection.Count];
					for (int i = 0; i < matchCollection.Count; i++)
					{
						// "{24}" becomes "24".
						values[i] = matchCollection[i].Value.Trim('{', '}');
					}
					DateParseStatus status;
					string result;
					DateFormatter2.TryFormat(values, tokens, out status, out result);
					// The swap edits values in place and runs only after InvalidValue, which only
					// the month checks raise. Day range errors report InvalidUnit and get no
					// retry, and the status of the second attempt is final.
					if (status == DateParseStatus.InvalidValue && DateFormatter2.SwapYearAndDay(tokens, values))
					{
						DateFormatter2.TryFormat(values, tokens, out status, out result);
					}
					// The two statuses TryFormat caught are turned back into ArgumentException
					// with their original messages.
					switch (status)
					{
					case DateParseStatus.Success:
						return result;
					case DateParseStatus.InvalidValue:
						throw new ArgumentException("Invalid value for the DateTime format directive.");
					case DateParseStatus.InvalidUnit:
						throw new ArgumentException("Invalid unit for the DateTime format directive.");
					case DateParseStatus.InvalidParameter:
						throw new ArgumentException("Invalid parameter for converted date and time string.");
					default:
						return string.Empty;
					}
				}
				else
				{
					StringBuilder stringBuilder = new StringBuilder(32);
					// Index into source. Each directive advances it by its width, and literals are
					// copied from the pattern without moving it.
					int position = 0;
					for (int i = 0; i < tokens.Length; i++)
					{
						string text = tokens[i];
						if (DateFormatter2.IsDirectiveChar(text[0]))
						{
							string value = DateFormatter2.FormatPart(text, source, ref position);
							stringBuilder.Append(value);
						}
						else
						{
							stringBuilder.Append(text);
						}
					}
					return stringBuilder.ToString();
				}
			}
			else
			{
				throw new ArgumentException("There is no custom formatting directives in the convert pattern: " + source);
			}
		}

		/// <summary>
		/// Finds the directive ordinal of the first token containing 'y' and of the first
		/// containing 'd', then swaps those two values. The ordinal counts directive tokens up to
		/// that token, so a literal maps to the directive before it, and one before any directive
		/// gives -1. Returns false and leaves values untouched when either ordinal is missing.
		/// </summary>
		private static bool SwapYearAndDay(string[] tokens, string[] values)
		{
			sbyte yearIndex = -1;
			sbyte dayIndex = -1;
			sbyte counter = -1;
			for (sbyte i = 0; i < tokens.Length; i += 1)
			{
				if (DateFormatter2.IsDirectiveChar(tokens[(int)i][0]))
				{
					counter += 1;
				}
				if (tokens[(int)i].Contains("y"))
				{
					yearIndex = counter;
					break;
				}
			}
			if (yearIndex >= 0)
			{
				counter = -1;
				for (sbyte j = 0; j < tokens.Length; j += 1)
				{
					if (DateFormatter2.IsDirectiveChar(tokens[(int)j][0]))
					{
						counter += 1;
					}
					if (tokens[(int)j].Contains("d"))
					{
						dayIndex = counter;
						break;
					}
				}
				if (dayIndex >= 0)
				{
					string year = values[(int)yearIndex];
					string day = values[(int)dayIndex];
					values[(int)dayIndex] = year;
					values[(int)yearIndex] = day;
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// The caller ensures values has one entry per directive. An exception stops the loop, and
		/// result keeps the text built so far. Only the two messages below set a status; any
		/// other ArgumentException is rethrown.
		/// </summary>
		private static void TryFormat(string[] values, string[] tokens, out DateParseStatus status, out string result)
		{
			status = DateParseStatus.Success;
			StringBuilder stringBuilder = new StringBuilder(32);
			int valueIndex = 0;
			try
			{
				for (int i = 0; i < tokens.Length; i++)
				{
					string text = tokens[i];
					if (DateFormatter2.IsDirectiveChar(text[0]))
					{
						// valueIndex advances only on directive tokens, so the n-th directive
						// receives values[n].
						stringBuilder.Append(DateFormatter2.FormatPart(text, values[valueIndex++]));
					}
					else
					{
						stringBuilder.Append(text);
					}
				}
			}
			catch (ArgumentException ex)
			{
				// Messages are compared as exact text. The HH and MM errors take their messages
				// from StringTable5, so they get a status only if that text equals one of these
				// literals.
				if (ex.Message == "Invalid value for the DateTime format directive.")
				{
					status = DateParseStatus.InvalidValue;
				}
				else if (ex.Message == "Invalid unit for the DateTime format directive.")
				{
					status = DateParseStatus.InvalidUnit;
				}
				else
				{
					// This also rethrows ArgumentOutOfRangeException from the DateTime constructor
					// in the mmm and mmmm cases.
					throw;
				}
			}
			result = stringBuilder.ToString();
		}

		private static string LookupName(string directive, string value)
		{
			int[,] keys;
			// Only mmm and mmmm have name tables; any other directive returns null, so FormatPart
			// parses the value as a number.
			if (directive == "mmm")
			{
				keys = DateFormatter2.ShortMonthNameKeys;
			}
			else if (directive == "mmmm")
			{
				keys = DateFormatter2.MonthNameKeys;
			}
			else
			{
				return null;
			}
			// ToLower uses the current culture, and the lowered text must equal the table text
			// exactly.
			string text = value.ToLower();
			for (int i = 0; i < keys.GetLength(0); i++)
			{
				if (text == StringTable5.Lookup(keys[i, 0]))
				{
					return StringTable5.Lookup(keys[i, 1]);
				}
			}
			return null;
		}

		private static string FormatPart(string directive, string value)
		{
			// A recognised month name skips every numeric check.
			string text = DateFormatter2.LookupName(directive, value);
			if (!string.IsNullOrEmpty(text))
			{
				return text;
			}
			// Text that is neither a known name nor a number throws FormatException, and values
			// outside -32768 to 32767 throw OverflowException; TryFormat catches neither.
			short num = short.Parse(value);
			switch (directive)
			{
			case "m":
				// An out-of-range month uses the InvalidValue message, the only status that
				// triggers the year and day swap.
				if (num < 1 || num > 12)
				{
					throw new ArgumentException("Invalid value for the DateTime format directive.");
				}
				return num.ToString();
			case "d":
				// Days are checked against 1 to 31 whatever the month, and failures use the
				// InvalidUnit message.
				if (num < 1 || num > 31)
				{
					throw new ArgumentException("Invalid unit for the DateTime format directive.");
				}
				return num.ToString();
			case "mm":
				if (num < 1 || num > 12)
				{
					throw new ArgumentException("Invalid value for the DateTime format directive.");
				}
				// Uses the StringTable5 format string; mm passes the invariant culture, while the
				// other cases use the current culture.
				return string.Format(CultureInfo.InvariantCulture, StringTable5.Lookup(-844183641), new object[]
				{
					num
				});
			case "dd":
				if (num < 1 || num > 31)
				{
					throw new ArgumentException("Invalid unit for the DateTime format directive.");
				}
				return string.Format(StringTable5.Lookup(-844183641), num);
			case "yy":
				// Keeps the last two digits before formatting: 1999 becomes 99.
				return string.Format(StringTable5.Lookup(-844183641), num % 100);
			// Hours accept 0 to 24 and minutes 0 to 59, both inclusive.
			case "HH":
				if (num < 0 || num > 24)
				{
					throw new ArgumentException(StringTable5.Lookup(-844185528));
				}
				return string.Format(StringTable5.Lookup(-844183641), num);
			case "MM":
				if (num < 0 || num > 59)
				{
					throw new ArgumentException(StringTable5.Lookup(-844185491));
				}
				return string.Format(StringTable5.Lookup(-844183641), num);
			case "mmm":
			{
				// A numeric month such as 3 gives the invariant abbreviation "Mar"; numbers
				// outside 1 to 12 make DateTime throw ArgumentOutOfRangeException.
				DateTime dateTime = new DateTime(1, num, 1);
				return dateTime.ToString("MMM", CultureInfo.InvariantCulture);
			}
			case "mmmm":
			{
				DateTime dateTime = new DateTime(1, num, 1);
				return dateTime.ToString("MMMM", CultureInfo.InvariantCulture);
			}
			case "yyyy":
				// Two-digit years pivot at 50: 24 becomes 2024, 50 becomes 2050 and 51 becomes
				// 1951. "{0:0000}" zero-pads, so 150 gives "0150".
				if (num < 100)
				{
					if (num > 50)
					{
						num += 1900;
					}
					else
					{
						num += 2000;
					}
				}
				return string.Format("{0:0000}", num);
			}
			// Any other directive run, such as "y", "ddd" or "H", ends here.
			throw new ArgumentException("Invalid parameter for converted date and time string. " + directive);
		}

		/// <summary>
		/// Reads the directive's width from source at position and advances position only after the
		/// value passes its check, so a thrown error leaves position unchanged. Substring throws
		/// ArgumentOutOfRangeException when source is too short.
		/// </summary>
		private static string FormatPart(string directive, string source, ref int position)
		{
			string text;
			short num;
			switch (directive)
			{
			case "m":
				text = source.Substring(position, 1);
				num = short.Parse(text);
				// A single digit can only fail this check when it is 0.
				if (num < 1)
				{
					throw new ArgumentException("Invalid value for the DateTime format directive.");
				}
				position++;
				return text;
			case "d":
				text = source.Substring(position, 1);
				num = short.Parse(text);
				if (num < 1)
				{
					throw new ArgumentException("Invalid unit for the DateTime format directive.");
				}
				position++;
				return text;
			case "mm":
				text = source.Substring(position, 2);
				num = short.Parse(text);
				if (num < 1 || num > 12)
				{
					throw new ArgumentException("Invalid value for the DateTime format directive.");
				}
				position += 2;
				// Values under 10 are rewritten with the StringTable5 format string; larger values
				// return the sliced text unchanged.
				if (num < 10)
				{
					return string.Format(StringTable5.Lookup(-844183641), num);
				}
				return text;
			case "dd":
				text = source.Substring(position, 2);
				num = short.Parse(text);
				if (num < 1 || num > 31)
				{
					throw new ArgumentException("Invalid unit for the DateTime format directive.");
				}
				position += 2;
				if (num < 10)
				{
					return string.Format(StringTable5.Lookup(-844183641), num);
				}
				return text;
			case "HH":
				text = source.Substring(position, 2);
				num = short.Parse(text);
				if (num < 0 || num > 24)
				{
					throw new ArgumentException(StringTable5.Lookup(-844185528));
				}
				position += 2;
				if (num < 10)
				{
					return string.Format(StringTable5.Lookup(-844183641), num);
				}
				return text;
			case "MM":
				text = source.Substring(position, 2);
				num = short.Parse(text);
				if (num < 0 || num > 59)
				{
					throw new ArgumentException(StringTable5.Lookup(-844185491));
				}
				position += 2;
				if (num < 10)
				{
					return string.Format(StringTable5.Lookup(-844183641), num);
				}
				return text;
			case "yy":
				// Year slices are copied without parsing or range checks.
				text = source.Substring(position, 2);
				position += 2;
				return text;
			case "yyyy":
				text = source.Substring(position, 4);
				position += 4;
				return text;
			}
			throw new ArgumentException("Invalid parameter for converted date and time string. " + directive);
		}

		/// <summary>
		/// Alternates directive runs and literal runs. directiveCount counts the directive runs,
		/// and FormatDate compares it with the number of brace groups.
		/// </summary>
		private static string[] Tokenize(string pattern, out int directiveCount)
		{
			directiveCount = 0;
			List<string> list = new List<string>();
			int i = 0;
			while (i < pattern.Length)
			{
				string text;
				if (DateFormatter2.IsDirectiveChar(pattern[i]))
				{
					text = DateFormatter2.ReadDirective(pattern, ref i);
					directiveCount++;
				}
				else
				{
					text = DateFormatter2.ReadLiteral(pattern, ref i);
				}
				if (text.Length > 0)
				{
					list.Add(text);
				}
			}
			return list.ToArray();
		}

		private static string ReadDirective(string pattern, ref int position)
		{
			char c = pattern[position];
			string text = string.Empty;
			// Reads a run of one repeated character: "ddmm" gives "dd" and "mm", while "yyy" stays
			// a single token that FormatPart rejects.
			while (position < pattern.Length && pattern[position] == c)
			{
				text += pattern[position++].ToString();
			}
			return text;
		}

		private static string ReadLiteral(string pattern, ref int position)
		{
			string text = string.Empty;
			while (position < pattern.Length && !DateFormatter2.IsDirectiveChar(pattern[position]))
			{
				text += pattern[position++].ToString();
			}
			return text;
		}

		private static bool IsDirectiveChar(char value)
		{
			// Case-sensitive, so 'D', 'Y', 'h' and 's' count as literal text in the pattern even
			// though the source regex accepts them.
			switch (value)
			{
			case 'H':
			case 'M':
			case 'd':
			case 'm':
			case 'y':
				return true;
			default:
				return false;
			}
		}
	}
}
