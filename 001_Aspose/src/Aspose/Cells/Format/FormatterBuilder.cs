/*
 * Turns a spreadsheet-style custom number format string into an ICellsFormatter. The public
 * BuildFormatter walks the pattern one character at a time. It copies a normalized form of the
 * current section into a StringBuilder and classifies the section (number, date/time, fraction,
 * scientific, text or General) in m_Type, while m_Simple records whether a lighter formatter will
 * do. Each ';' ends a section: the raw section text is looked up in or added to
 * m_RelInfo.FormatterCache, the normalized text goes to the private BuildFormatter, and Reset
 * clears the per-section fields. When there are several sections they are wrapped in a
 * FormatterCombination, with conditions taken from bracketed comparisons or filled in by section
 * position. The fields hold scan state that every call overwrites, so one instance serves one scan
 * at a time.
 */
using System;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Format
{
	internal class FormatterBuilder
	{
		private FormatRelInfo m_RelInfo;

		/// <summary>
		/// Category of the current section. It is None until a character decides it, and most cases
		/// set it only while it is still None, so the first deciding character usually wins.
		/// </summary>
		private NumberPatternType m_Type = NumberPatternType.None;

		/// <summary>
		/// Stays true while the section can use SimpleNumberFormatter or SimpleDateFormatter; any
		/// feature that needs the combined formatters clears it.
		/// </summary>
		private bool m_Simple = true;

		/// <summary>
		/// Set once a General keyword is found in the current section; the private BuildFormatter
		/// then builds a CellsGeneralFormatter from the text before and after the keyword.
		/// </summary>
		private bool m_General = false;

		/// <summary>
		/// For a Fraction section, becomes true once a placeholder or literal digit follows the
		/// slash; only then is CellsFractionFormatter chosen.
		/// </summary>
		private bool m_Confirm = false;

		/// <summary>
		/// Index in the normalized StringBuilder of the first decimal point of the section, or -1
		/// when there is none. BuildNumberFormatter and BuildZeroEFormatter index the built pattern
		/// with it.
		/// </summary>
		private int m_DecimalPos = -1;

		/// <summary>
		/// Default locale id, used when the section sets no locale of its own (its params LID is
		/// 0).
		/// </summary>
		private short m_LID;

		/// <summary>
		/// Formatters for the text before and after the General keyword; either may stay null.
		/// </summary>
		private ICellsFormatter m_GeneralHeader;

		private ICellsFormatter m_GeneralTail;

		/// <summary>
		/// Formatter for the part before 'E' in a scientific section. It is null when the
		/// significand had no digit, which sends the section to TextExpFormatter.
		/// </summary>
		private AbstractNumberFormatter m_Significand;

		/// <summary>
		/// Variant of the significand with '#' and '?' in the integer part replaced by '0'; null
		/// when there were none to replace.
		/// </summary>
		private AbstractNumberFormatter m_ZeroSignificand;

		internal FormatterBuilder(FormatRelInfo info)
		{
			m_RelInfo = info;
			m_LID = info.LID;
		}

		/// <summary>
		/// Called after each section is built so the next section is classified from scratch. It
		/// must run after the private BuildFormatter, which reads these fields.
		/// </summary>
		internal void Reset()
		{
			m_Type = NumberPatternType.None;
			m_GeneralHeader = null;
			m_GeneralTail = null;
			m_Simple = true;
			m_General = false;
			m_Confirm = false;
			m_DecimalPos = -1;
			m_Significand = null;
		}

		/// <summary>
		/// custom must not be null. When cache is true every built formatter is added to
		/// m_RelInfo.FormatterCache under a lock, so the cache must exist; lookups happen whenever
		/// the cache exists, whatever the flag.
		/// </summary>
		internal ICellsFormatter BuildFormatter(string custom, bool cache)
		{
			CellsFormatterParams cellsFormatterParams = GetInitParams();
			// One-character patterns skip the scan. Date letters become a SingleCharFormatter,
			// with upper case folded by OR 0x20 (for example 'M' 0x4D becomes 'm' 0x6D). '#' and
			// '0' give a simple number formatter and '@' a text one. Any other single character is
			// scanned normally.
			if (custom.Length == 1)
			{
				switch (custom[0])
				{
				case 'b':
				case 'd':
				case 'h':
				case 'm':
				case 's':
				case 'y':
					return new SingleCharFormatter(cellsFormatterParams, null, null, custom[0]);
				case 'B':
				case 'D':
				case 'H':
				case 'M':
				case 'S':
				case 'Y':
					return new SingleCharFormatter(cellsFormatterParams, null, null, (char)(custom[0] | 0x20));
				case '#':
				case '0':
					return new SimpleNumberFormatter(cellsFormatterParams, custom);
				case '@':
					return new CellsTextFormatter(cellsFormatterParams, custom);
				}
			}
			char decimalSeparator;
			// When the locale flags a custom separator, the region's separator from the
			// CultureInfo is used. Both separators only decide whether an escaped or quoted
			// literal stops the section being simple; the decimal one is also written into
			// scientific exponents.
			if (m_RelInfo.LocaleNumberFormatConstants.IsCustomDecimalSeparator)
			{
				decimalSeparator = LocaleNumberFormatConstants.GetRegionDecimalSeparator(m_RelInfo.CultureInfo);
			}
			else
			{
				decimalSeparator = m_RelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator;
			}
			char groupSeparator;
			if (m_RelInfo.LocaleNumberFormatConstants.IsCustomGroupSeparator)
			{
				groupSeparator = LocaleNumberFormatConstants.GetRegionGroupSeparator(m_RelInfo.CultureInfo);
			}
			else
			{
				groupSeparator = m_RelInfo.LocaleNumberFormatConstants.NumberGroupSeparator;
			}
			char[] chars = custom.ToCharArray();
			ICellsFormatter formatter = null;
			// At most four sections are kept. A conditions slot is filled only when its section
			// has a bracketed comparison such as [>100].
			ICellsFormatter[] formatters = new ICellsFormatter[4];
			FormatSpecifiedCondition[] conditions = new FormatSpecifiedCondition[4];
			int sectionCount = 0;
			// Holds the normalized text that the section formatter is built from. The raw
			// substring from sectionStart is used as the cache key.
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(chars.Length);
			int pos = 0;
			// A pattern of more than two characters starting with 'b' or 'B' (98 is 'b' after
			// folding) marks the first section as DateTime. A following '2' sets Hijri and a
			// following '1' does not, and both are skipped with their 'b'. Otherwise the 'b' is
			// scanned below as usual.
			if (chars.Length > 2 && (chars[0] | 0x20) == 98)
			{
				m_Type = NumberPatternType.DateTime;
				if (chars[1] == '2')
				{
					cellsFormatterParams.IsHijrah = true;
					pos = 2;
				}
				else if (chars[1] == '1')
				{
					pos = 2;
				}
			}
			// Start of the current raw section; a skipped calendar prefix is therefore not part of
			// the first cache key.
			int sectionStart = pos;
			while (pos < chars.Length)
			{
				switch (chars[pos])
				{
				case '#':
				case '0':
					switch (m_Type)
					{
					// First digit placeholder of the section: the whole run of '#', '0', '.' and
					// ',' is read here. Simplicity is lost on a '#' after a '0' in the integer
					// part ("0#"), a '0' after a '#' in the decimals ("0.#0"), or a second '.'.
					case NumberPatternType.None:
					{
						m_Type = NumberPatternType.Number;
						// Once the section is not simple, digits are copied one at a time; m_Type
						// is now Number, so each later one takes the Number branch.
						if (!m_Simple)
						{
							stringBuilder.Append(chars[pos]);
							pos++;
							continue;
						}
						bool atStart = pos == 0;
						bool noIntegerZero = true;
						bool noDecimalZero = true;
						// In the integer part digitMark records that a '0' was seen; in the
						// decimal part it records that a '#' was seen.
						bool digitMark = false;
						if (chars[pos] == '0')
						{
							stringBuilder.Append('0');
							if (m_DecimalPos > -1)
							{
								noDecimalZero = false;
							}
							else
							{
								noIntegerZero = false;
								digitMark = true;
							}
						}
						else
						{
							stringBuilder.Append('#');
							if (m_DecimalPos > -1)
							{
								digitMark = true;
							}
						}
						pos++;
						bool inDigits = true;
						// Example "#,##0.00": the '0' clears noIntegerZero, the '.' sets
						// m_DecimalPos to 5 (length of "#,##0"), and the decimal zeros clear
						// noDecimalZero, so the section stays simple.
						while (inDigits && pos < chars.Length)
						{
							switch (chars[pos])
							{
							case '#':
								if (m_DecimalPos > -1)
								{
									digitMark = true;
								}
								else if (digitMark)
								{
									m_Simple = false;
								}
								stringBuilder.Append('#');
								break;
							case '0':
								if (m_DecimalPos > -1)
								{
									noDecimalZero = false;
									if (digitMark)
									{
										m_Simple = false;
									}
								}
								else
								{
									digitMark = true;
									noIntegerZero = false;
								}
								stringBuilder.Append('0');
								break;
							case '.':
								if (m_DecimalPos > -1)
								{
									m_Simple = false;
								}
								else
								{
									m_DecimalPos = stringBuilder.Length;
									digitMark = false;
								}
								stringBuilder.Append('.');
								break;
							case ',':
								stringBuilder.Append(',');
								break;
							default:
								inDigits = false;
								continue;
							}
							pos++;
						}
						// A '#'-only integer or decimal part is allowed only when the run starts
						// the pattern and ends it: "#.##" alone stays simple, while "#.## kg" does
						// not.
						if (m_Simple && ((noIntegerZero && (!atStart || pos < chars.Length)) || (m_DecimalPos > -1 && noDecimalZero && (!atStart || pos < chars.Length))))
						{
							m_Simple = false;
						}
						// The inner loop already moved pos, so the shared pos++ at the bottom is
						// skipped.
						continue;
					}
					// A second digit run in a Number section makes it non-simple; in a Fraction
					// section a digit after the slash confirms it.
					case NumberPatternType.Number:
						m_Simple = false;
						break;
					case NumberPatternType.Fraction:
						m_Confirm = true;
						break;
					}
					stringBuilder.Append(chars[pos]);
					break;
				// Outside a digit run, the first '.' of a non-date section records m_DecimalPos
				// and a second one clears m_Simple. In dates it is kept as text.
				case '.':
					stringBuilder.Append('.');
					if (m_Type != NumberPatternType.DateTime)
					{
						if (m_DecimalPos < 0)
						{
							m_DecimalPos = stringBuilder.Length - 1;
						}
						else
						{
							m_Simple = false;
						}
					}
					break;
				case '%':
					stringBuilder.Append('%');
					m_Simple = false;
					break;
				// "d" and "dd" are copied as written. "ddd" becomes "aaa" and four or more d's
				// become "aaaa", which forces a non-simple DateTime. These are the same forms the
				// 'a' branch produces.
				case 'D':
				case 'd':
				{
					pos++;
					if (m_Type == NumberPatternType.None)
					{
						m_Type = NumberPatternType.DateTime;
					}
					if (pos >= chars.Length)
					{
						stringBuilder.Append(chars[pos - 1]);
						continue;
					}
					// 100 is 'd' after OR 0x20 folds ASCII case; the same folding is behind 109
					// 'm', 97 'a', 103 'g', 101 'e', 121 'y' and 112 'p' below.
					if ((chars[pos] | 0x20) != 100)
					{
						stringBuilder.Append(chars[pos - 1]);
						continue;
					}
					pos++;
					if (pos < chars.Length && (chars[pos] | 0x20) == 100)
					{
						m_Type = NumberPatternType.DateTime;
						m_Simple = false;
						pos++;
						if (pos < chars.Length && (chars[pos] | 0x20) == 100)
						{
							stringBuilder.Append("aaaa");
							pos++;
							while (pos < chars.Length && (chars[pos] | 0x20) == 100)
							{
								pos++;
							}
						}
						else
						{
							stringBuilder.Append("aaa");
						}
					}
					else
					{
						stringBuilder.Append(chars, pos - 2, 2);
					}
					continue;
				}
				case 'H':
				case 'Y':
				case 'h':
				case 'y':
					if (m_Type == NumberPatternType.None)
					{
						m_Type = NumberPatternType.DateTime;
					}
					stringBuilder.Append(chars[pos]);
					break;
				case 'M':
				case 'm':
				{
					if (m_Type == NumberPatternType.None)
					{
						m_Type = NumberPatternType.DateTime;
					}
					stringBuilder.Append(chars[pos]);
					pos++;
					// Counts the run of m's only while the section is simple; a run of exactly
					// five clears m_Simple. Otherwise each later 'm' comes back through this case
					// one at a time.
					if (m_Simple)
					{
						int monthCount = 1;
						while (pos < chars.Length && (chars[pos] | 0x20) == 109)
						{
							stringBuilder.Append(chars[pos]);
							pos++;
							monthCount++;
						}
						if (monthCount == 5)
						{
							m_Simple = false;
						}
					}
					continue;
				}
				// Copies 's' together with the s's and spaces that follow it. A '.' followed by
				// zeros (fractional seconds) makes the section non-simple. The scan stops at the
				// first other character, which the outer loop then handles.
				case 'S':
				case 's':
					if (m_Type == NumberPatternType.None)
					{
						m_Type = NumberPatternType.DateTime;
					}
					stringBuilder.Append(chars[pos]);
					for (pos++; pos < chars.Length; pos++)
					{
						switch (chars[pos])
						{
						case '.':
							stringBuilder.Append(chars[pos]);
							pos++;
							while (pos < chars.Length && chars[pos] == '0')
							{
								m_Simple = false;
								pos++;
								stringBuilder.Append('0');
							}
							break;
						case ' ':
						case 'S':
						case 's':
							stringBuilder.Append(chars[pos]);
							continue;
						}
						break;
					}
					continue;
				// 'b' marks a date and always rules out the simple formatters.
				case 'B':
				case 'b':
					if (m_Type == NumberPatternType.None)
					{
						m_Type = NumberPatternType.DateTime;
					}
					m_Simple = false;
					stringBuilder.Append(chars[pos]);
					break;
				// The escaped character is kept with its backslash. If it equals the decimal
				// separator, or a custom group separator, the simple formatter cannot be used.
				case '\\':
					stringBuilder.Append('\\');
					pos++;
					if (pos < chars.Length)
					{
						if (m_Simple && (chars[pos] == decimalSeparator || (m_RelInfo.LocaleNumberFormatConstants.IsCustomGroupSeparator && chars[pos] == groupSeparator)))
						{
							m_Simple = false;
						}
						stringBuilder.Append(chars[pos]);
						pos++;
					}
					continue;
				// Quoted text is copied with its quotes, and the same separator check applies to
				// it. An empty pair "" is dropped, and a lone quote at the end is skipped.
				case '"':
					pos++;
					if (pos < chars.Length && chars[pos] != '"')
					{
						stringBuilder.Append('"');
						while (pos < chars.Length)
						{
							stringBuilder.Append(chars[pos]);
							if (chars[pos] == '"')
							{
								pos++;
								break;
							}
							if (m_Simple && (chars[pos] == decimalSeparator || (m_RelInfo.LocaleNumberFormatConstants.IsCustomGroupSeparator && chars[pos] == groupSeparator)))
							{
								m_Simple = false;
							}
							pos++;
						}
					}
					else
					{
						pos++;
					}
					continue;
				case '[':
				{
					pos++;
					if (pos >= chars.Length)
					{
						continue;
					}
					switch (chars[pos])
					{
					// Other bracket contents are consumed by InitFromSquareBracket, which returns
					// the position after them and may set the section LID. LIDs -3072 and -2048
					// force DateTime. In either case a following "b2" or "B2" that is not followed
					// by a digit sets Hijri and is skipped.
					default:
					{
						pos = cellsFormatterParams.InitFromSquareBracket(chars, pos, chars.Length, stringBuilder, simpleDateTimeOnly: false);
						int lid = cellsFormatterParams.LID;
						if (lid != -3072 && lid != -2048)
						{
							if (pos < chars.Length - 2 && chars[pos + 1] == '2' && (chars[pos] | 0x20) == 98)
							{
								if (chars[pos + 2] < '0' || chars[pos + 2] > '9')
								{
									cellsFormatterParams.IsHijrah = true;
									pos += 2;
								}
							}
							continue;
						}
						m_Type = NumberPatternType.DateTime;
						if (pos < chars.Length - 2 && chars[pos + 1] == '2' && (chars[pos] | 0x20) == 98)
						{
							if (chars[pos + 2] < '0' || chars[pos + 2] > '9')
							{
								cellsFormatterParams.IsHijrah = true;
								pos += 2;
							}
						}
						continue;
					}
					case '>':
					case '=':
					case '<':
					{
						// Parses the comparison operator ('>', '>=', '<', '<=', '<>' or '='). A
						// '>' or '<' at the very end leaves None. The operand is the trimmed text
						// up to ']'; an unparsable operand stays 0.0. Without a closing ']' the
						// scan runs to the end and the condition is still stored.
						OperatorType @operator = OperatorType.None;
						switch (chars[pos])
						{
						case '>':
							pos++;
							if (pos < chars.Length)
							{
								if (chars[pos] == '=')
								{
									@operator = OperatorType.GreaterOrEqual;
									pos++;
								}
								else
								{
									@operator = OperatorType.GreaterThan;
								}
							}
							break;
						case '<':
							pos++;
							if (pos < chars.Length)
							{
								switch (chars[pos])
								{
								default:
									@operator = OperatorType.LessThan;
									break;
								case '=':
									@operator = OperatorType.LessOrEqual;
									pos++;
									break;
								case '>':
									@operator = OperatorType.NotEqual;
									pos++;
									break;
								}
							}
							break;
						case '=':
							@operator = OperatorType.Equal;
							pos++;
							break;
						}
						int operandStart = pos;
						double operand = 0.0;
						while (pos < chars.Length)
						{
							if (chars[pos] == ']')
							{
								try
								{
									string operandText = new string(chars, operandStart, pos - operandStart);
									operand = PalFormatter.ParseDouble(operandText.Trim());
								}
								catch
								{
								}
								pos++;
								break;
							}
							pos++;
						}
						conditions[sectionCount] = new FormatSpecifiedCondition(@operator, operand);
						continue;
					}
					// Elapsed-time brackets such as [h], [mm] and [ss] leave the switch and are
					// handled below.
					case 'H':
					case 'M':
					case 'S':
					case 'h':
					case 'm':
					case 's':
						break;
					}
					char unit = chars[pos];
					// When TryMagenta accepts the bracket, pos moves 8 characters past the letter.
					if ((unit == 'm' || unit == 'M') && cellsFormatterParams.TryMagenta(chars, pos, chars.Length))
					{
						pos += 8;
						continue;
					}
					// Only letters matching the first unit, in either case, are copied until ']'.
					// For example "[hhx]" becomes "[hh]".
					m_Type = NumberPatternType.DateTime;
					m_Simple = false;
					stringBuilder.Append('[');
					stringBuilder.Append(unit);
					unit = (char)(unit | 0x20);
					pos++;
					while (pos < chars.Length)
					{
						char current = chars[pos];
						pos++;
						if (current == ']')
						{
							break;
						}
						if ((current | 0x20) == unit)
						{
							stringBuilder.Append(current);
						}
					}
					stringBuilder.Append(']');
					continue;
				}
				case ';':
				{
					// The raw section text is the cache key, and the formatter is built from the
					// normalized text. The Contains check inside the lock avoids adding a key
					// twice.
					cellsFormatterParams.Pattern = new string(chars, sectionStart, pos - sectionStart);
					formatter = null;
					if (m_RelInfo.FormatterCache != null)
					{
						object cached = m_RelInfo.FormatterCache[cellsFormatterParams.Pattern];
						if (cached != null)
						{
							formatter = (ICellsFormatter)cached;
						}
					}
					if (formatter == null)
					{
						formatter = BuildFormatter(stringBuilder.ToString(), cellsFormatterParams);
						if (cache)
						{
							lock (m_RelInfo)
							{
								if (!m_RelInfo.FormatterCache.Contains(cellsFormatterParams.Pattern))
								{
									m_RelInfo.FormatterCache.Add(cellsFormatterParams.Pattern, formatter);
								}
							}
						}
					}
					// The builder, params and per-section fields are cleared only after the build,
					// which reads them. From a fifth section on, the rest of the pattern is
					// ignored.
					stringBuilder.Length = 0;
					cellsFormatterParams = GetInitParams();
					Reset();
					formatters[sectionCount] = formatter;
					sectionCount++;
					if (sectionCount >= formatters.Length)
					{
						pos = chars.Length;
						continue;
					}
					pos++;
					sectionStart = pos;
					continue;
				}
				case '@':
					m_Type = NumberPatternType.Text;
					stringBuilder.Append('@');
					break;
				case 'G':
				case 'g':
				{
					// GetGeneralSequence returns the length of a General keyword at pos for the
					// locale, or a value of 0 or less. On the first match, any text gathered so
					// far is built as the header while m_General is still false, and the builder
					// is cleared.
					int generalSequence = FormattingHelper.GetGeneralSequence(chars, pos, chars.Length, m_RelInfo.LID);
					if (generalSequence > 0)
					{
						if (!m_General)
						{
							if (stringBuilder.Length > 0)
							{
								m_GeneralHeader = BuildFormatter(stringBuilder.ToString(), cellsFormatterParams);
								stringBuilder.Length = 0;
							}
							m_Type = NumberPatternType.None;
							m_General = true;
						}
						pos += generalSequence;
						continue;
					}
					// Otherwise 'g' is an era field. For locale 17 or 1041 it is kept as 'g' to
					// 'ggg' and rules out the simple formatter; for other locales every 'g' of the
					// run is dropped.
					m_Type = NumberPatternType.DateTime;
					short localeId = cellsFormatterParams.LID;
					if (localeId == 0)
					{
						localeId = m_LID;
					}
					pos++;
					if (localeId == 17 || localeId == 1041)
					{
						m_Simple = false;
						stringBuilder.Append('g');
						for (int eraCount = 1; pos < chars.Length && (chars[pos] | 0x20) == 103; pos++)
						{
							if (eraCount < 3)
							{
								eraCount++;
								stringBuilder.Append('g');
							}
						}
					}
					else
					{
						while (pos < chars.Length && (chars[pos] | 0x20) == 103)
						{
							pos++;
						}
					}
					continue;
				}
				// "aaa" and "aaaa" (longer runs are cut to four) are day names. "am/pm" and "a/p"
				// are markers, copied as written. Each of these forces a non-simple DateTime. A
				// single "a" or "aa" stays plain text.
				case 'A':
				case 'a':
					stringBuilder.Append(chars[pos]);
					pos++;
					if (pos >= chars.Length)
					{
						continue;
					}
					switch (chars[pos])
					{
					case 'A':
					case 'a':
						stringBuilder.Append(chars[pos]);
						pos++;
						if (pos < chars.Length && (chars[pos] | 0x20) == 97)
						{
							m_Type = NumberPatternType.DateTime;
							m_Simple = false;
							pos++;
							if (pos < chars.Length && (chars[pos] | 0x20) == 97)
							{
								stringBuilder.Append("aa");
								pos++;
								while (pos < chars.Length && (chars[pos] | 0x20) == 97)
								{
									pos++;
								}
							}
							else
							{
								stringBuilder.Append("a");
							}
						}
						break;
					case 'M':
					case 'm':
						if (pos + 3 < chars.Length && chars[pos + 1] == '/' && (chars[pos + 2] | 0x20) == 112 && (chars[pos + 3] | 0x20) == 109)
						{
							m_Type = NumberPatternType.DateTime;
							m_Simple = false;
							stringBuilder.Append(chars, pos, 4);
							pos += 4;
						}
						break;
					case '/':
						stringBuilder.Append('/');
						pos++;
						if (pos < chars.Length && (chars[pos] | 0x20) == 112)
						{
							m_Type = NumberPatternType.DateTime;
							m_Simple = false;
							stringBuilder.Append(chars[pos]);
							pos++;
						}
						break;
					}
					continue;
				case 'E':
				case 'e':
				{
					// 'E' after a number starts the exponent. The significand is built from the
					// text so far; if it has no digit, m_Significand is dropped and the text is
					// kept for TextExpFormatter. The exponent starts as "E+" or "E-" ('-' when no
					// '+' is given), and the private BuildFormatter reads the sign at index 1 and
					// the digits from index 2.
					if (m_Type == NumberPatternType.Number)
					{
						m_Type = NumberPatternType.Scientific;
						string significandPattern = stringBuilder.ToString();
						m_Significand = BuildNumberFormatter(significandPattern, cellsFormatterParams);
						if (m_Significand.NumberPatternInfo.Significand < 1)
						{
							m_Significand = null;
						}
						else
						{
							m_ZeroSignificand = BuildZeroEFormatter(significandPattern, cellsFormatterParams);
							stringBuilder.Length = 0;
						}
						// The exponent's simplicity and decimal position are judged separately
						// from the significand.
						m_Simple = true;
						m_DecimalPos = -1;
						stringBuilder.Append('E');
						pos++;
						if (pos == chars.Length)
						{
							// A bare trailing 'E' gives "E-0", and "E+" gives "E+0".
							stringBuilder.Append("-0");
							continue;
						}
						if (chars[pos] == '+')
						{
							stringBuilder.Append('+');
							pos++;
							if (pos == chars.Length)
							{
								stringBuilder.Append('0');
								continue;
							}
						}
						else
						{
							stringBuilder.Append('-');
							if (chars[pos] == '-')
							{
								pos++;
								if (pos == chars.Length)
								{
									stringBuilder.Append('0');
									continue;
								}
							}
						}
						// inQuote tracks an open literal started by '.', and afterDecimal whether
						// the exponent's decimal point was seen. lastPlaceholder is the builder
						// index of the latest '#' or '?' not yet followed by '0'.
						bool inQuote = false;
						bool afterDecimal = false;
						bool plainPlaceholders = true;
						bool noZeroDigit = true;
						int lastPlaceholder = -1;
						while (pos < chars.Length)
						{
							bool stop = false;
							switch (chars[pos])
							{
							// ';' is not consumed here, so the outer loop ends the section.
							case ';':
								stop = true;
								break;
							case '#':
							case '?':
								// Placeholders after a '?', or after literal text, make the
								// exponent non-simple; placeholders after the decimal point are
								// dropped.
								if (!afterDecimal)
								{
									if (plainPlaceholders)
									{
										if (lastPlaceholder > -1 && stringBuilder[lastPlaceholder] == '?')
										{
											plainPlaceholders = false;
											m_Simple = false;
										}
									}
									else
									{
										m_Simple = false;
									}
									lastPlaceholder = stringBuilder.Length;
									stringBuilder.Append(chars[pos]);
								}
								break;
							case '0':
								// Everything from the decimal point on is written as quoted
								// literal text, with the locale separator; for example "E+00.0"
								// gives E+00 followed by the literal ".0".
								if (afterDecimal)
								{
									if (!inQuote)
									{
										inQuote = true;
										stringBuilder.Append('"');
									}
									stringBuilder.Append('0');
									break;
								}
								noZeroDigit = false;
								if (lastPlaceholder > -1)
								{
									if (plainPlaceholders)
									{
										if (stringBuilder[lastPlaceholder] == '?')
										{
											plainPlaceholders = false;
											m_Simple = false;
										}
									}
									else
									{
										m_Simple = false;
									}
									lastPlaceholder = -1;
								}
								else if (!plainPlaceholders)
								{
									m_Simple = false;
								}
								stringBuilder.Append('0');
								break;
							case '\\':
								pos++;
								if (pos == chars.Length)
								{
									stop = true;
									break;
								}
								if (!afterDecimal)
								{
									plainPlaceholders = false;
								}
								char escaped = chars[pos];
								if (!inQuote)
								{
									stringBuilder.Append('\\');
									stringBuilder.Append(escaped);
									break;
								}
								if (escaped != '"')
								{
									stringBuilder.Append(escaped);
									break;
								}
								stringBuilder.Append('"');
								inQuote = false;
								stringBuilder.Append('\\');
								stringBuilder.Append(escaped);
								break;
							case '"':
								pos++;
								if (pos == chars.Length)
								{
									stop = true;
									break;
								}
								if (!afterDecimal)
								{
									plainPlaceholders = false;
									stringBuilder.Append('"');
								}
								else if (!inQuote)
								{
									stringBuilder.Append('"');
									inQuote = true;
								}
								while (pos < chars.Length)
								{
									if (chars[pos] == '"')
									{
										break;
									}
									stringBuilder.Append(chars[pos]);
									pos++;
								}
								if (!afterDecimal)
								{
									stringBuilder.Append('"');
								}
								break;
							case '.':
								if (!inQuote)
								{
									inQuote = true;
									stringBuilder.Append('"');
								}
								stringBuilder.Append(decimalSeparator);
								afterDecimal = true;
								break;
							default:
								if (!afterDecimal)
								{
									plainPlaceholders = false;
								}
								stringBuilder.Append(chars[pos]);
								break;
							}
							if (stop)
							{
								break;
							}
							pos++;
						}
						// The exponent must show at least one digit. The last open placeholder
						// becomes '0', so "0.0E+#" ends with "E+0". If there is no placeholder and
						// no zero, a '0' is inserted at index 2, right after "E" and its sign.
						if (lastPlaceholder > -1)
						{
							stringBuilder[lastPlaceholder] = '0';
						}
						else if (noZeroDigit)
						{
							stringBuilder.Insert(2, '0');
						}
						if (inQuote)
						{
							stringBuilder.Append('"');
						}
						continue;
					}
					// An 'e' after a decimal point but outside a number becomes scientific with no
					// significand, which leads to TextExpFormatter.
					if (m_DecimalPos > -1)
					{
						m_Type = NumberPatternType.Scientific;
						stringBuilder.Append('E');
						break;
					}
					short localeId = cellsFormatterParams.LID;
					if (localeId == 0)
					{
						localeId = m_LID;
					}
					pos++;
					// For locale 17 or 1041, 'e' is kept as a date field, 'e' or 'ee', and longer
					// runs are cut.
					if (localeId == 17 || localeId == 1041)
					{
						m_Simple = false;
						if (pos < chars.Length && (chars[pos] | 0x20) == 101)
						{
							stringBuilder.Append("ee");
							pos++;
							while (pos < chars.Length && (chars[pos] | 0x20) == 101)
							{
								pos++;
							}
						}
						else
						{
							stringBuilder.Append('e');
						}
						m_Type = NumberPatternType.DateTime;
						continue;
					}
					// Directly after a 'y' in a date section the whole run of e's becomes one 'e'.
					// Elsewhere the run becomes "yyyy", or "ey" when a 'y' follows it; the latter
					// rules out the simple formatter.
					if (m_Type == NumberPatternType.DateTime && (chars[pos - 2] | 0x20) == 121)
					{
						m_Simple = false;
						stringBuilder.Append('e');
						while (pos < chars.Length && (chars[pos] | 0x20) == 101)
						{
							pos++;
						}
						m_Type = NumberPatternType.DateTime;
						continue;
					}
					bool plainYear = true;
					while (pos < chars.Length)
					{
						if ((chars[pos] | 0x20) == 101)
						{
							pos++;
							continue;
						}
						if ((chars[pos] | 0x20) == 121)
						{
							plainYear = false;
							pos++;
						}
						break;
					}
					if (plainYear)
					{
						stringBuilder.Append("yyyy");
					}
					else
					{
						m_Simple = false;
						stringBuilder.Append("ey");
					}
					m_Type = NumberPatternType.DateTime;
					continue;
				}
				// '?' works like a digit placeholder but always rules out the simple number
				// formatter; after a slash it confirms a fraction.
				case '?':
					switch (m_Type)
					{
					case NumberPatternType.None:
						m_Type = NumberPatternType.Number;
						m_Simple = false;
						break;
					case NumberPatternType.Number:
						m_Simple = false;
						break;
					case NumberPatternType.Fraction:
						m_Confirm = true;
						break;
					}
					stringBuilder.Append('?');
					break;
				case '/':
					stringBuilder.Append('/');
					// A slash after a number makes a fraction. Between the ChineseAm and ChinesePm
					// characters it is an am/pm marker, which makes a non-simple date.
					if (m_Type == NumberPatternType.Number)
					{
						m_Type = NumberPatternType.Fraction;
					}
					else if (pos > 1 && pos + 2 < chars.Length && chars[pos - 2] == Constants.ChineseAm[0] && chars[pos - 1] == Constants.ChineseAm[1] && chars[pos + 1] == Constants.ChinesePm[0] && chars[pos + 2] == Constants.ChinesePm[1])
					{
						m_Type = NumberPatternType.DateTime;
						m_Simple = false;
					}
					break;
				// Fill ('*') and padding ('_') are kept together with the character that follows.
				// A lone trailing '*' or '_' is dropped.
				case '*':
					pos++;
					if (pos < chars.Length)
					{
						m_Simple = false;
						stringBuilder.Append('*');
						stringBuilder.Append(chars[pos]);
						pos++;
					}
					continue;
				case '_':
					pos++;
					if (pos < chars.Length)
					{
						m_Simple = false;
						stringBuilder.Append('_');
						stringBuilder.Append(chars[pos]);
						pos++;
					}
					continue;
				default:
					stringBuilder.Append(chars[pos]);
					// A literal digit 1 to 9 after the slash is a fixed denominator; for example
					// "# ?/8" confirms the fraction.
					if (!m_Confirm && m_Type == NumberPatternType.Fraction && chars[pos] >= '0' && chars[pos] <= '9')
					{
						m_Confirm = true;
					}
					break;
				}
				pos++;
			}
			// The last section, which has no trailing ';', is built the same way. For a
			// single-section pattern the key is the whole custom string. It is skipped when four
			// sections were already stored.
			if (sectionCount < formatters.Length)
			{
				cellsFormatterParams.Pattern = ((sectionCount == 0) ? custom : new string(chars, sectionStart, pos - sectionStart));
				formatter = null;
				if (m_RelInfo.FormatterCache != null)
				{
					object cached = m_RelInfo.FormatterCache[cellsFormatterParams.Pattern];
					if (cached != null)
					{
						formatter = (ICellsFormatter)cached;
					}
				}
				if (formatter == null)
				{
					formatter = BuildFormatter(stringBuilder.ToString(), cellsFormatterParams);
					if (cache)
					{
						lock (m_RelInfo)
						{
							if (!m_RelInfo.FormatterCache.Contains(cellsFormatterParams.Pattern))
							{
								m_RelInfo.FormatterCache.Add(cellsFormatterParams.Pattern, formatter);
							}
						}
					}
				}
				formatters[sectionCount] = formatter;
				sectionCount++;
			}
			// Sections without a bracketed condition are counted as free. If none is free, every
			// section keeps its condition and there is no fallback. If exactly one is free, it
			// becomes the fallback and is removed from the arrays; for example "[>100]0;0" keeps
			// [>100] for "0" and makes the second section the fallback.
			if (sectionCount > 1)
			{
				int freeIndex = -1;
				int freeCount = 0;
				for (int index = 0; index < sectionCount; index++)
				{
					if (conditions[index] == null)
					{
						freeIndex = index;
						freeCount++;
					}
				}
				formatter = null;
				if (freeCount == 0)
				{
					if (sectionCount < formatters.Length)
					{
						ICellsFormatter[] trimmedFormatters = new ICellsFormatter[sectionCount];
						FormatSpecifiedCondition[] trimmedConditions = new FormatSpecifiedCondition[sectionCount];
						Array.Copy(formatters, 0, trimmedFormatters, 0, sectionCount);
						Array.Copy(conditions, 0, trimmedConditions, 0, sectionCount);
						formatters = trimmedFormatters;
						conditions = trimmedConditions;
					}
				}
				else if (freeCount == 1)
				{
					formatter = formatters[freeIndex];
					ICellsFormatter[] trimmedFormatters = new ICellsFormatter[sectionCount - 1];
					FormatSpecifiedCondition[] trimmedConditions = new FormatSpecifiedCondition[sectionCount - 1];
					if (freeIndex > 0)
					{
						Array.Copy(formatters, 0, trimmedFormatters, 0, freeIndex);
						Array.Copy(conditions, 0, trimmedConditions, 0, freeIndex);
					}
					if (freeIndex < sectionCount - 1)
					{
						Array.Copy(formatters, freeIndex + 1, trimmedFormatters, freeIndex, sectionCount - freeIndex - 1);
						Array.Copy(conditions, freeIndex + 1, trimmedConditions, freeIndex, sectionCount - freeIndex - 1);
					}
					formatters = trimmedFormatters;
					conditions = trimmedConditions;
				}
				else
				{
					// With two or more free sections, conditions are filled in by position. Two
					// sections give ">=0" and "<0". Three give ">0", "<0" and a None condition. A
					// fourth section becomes the fallback.
					switch (sectionCount)
					{
					case 2:
						// A last Text section whose content is not only static becomes the
						// fallback instead of taking a condition.
						if (formatters[1].NumberPatternType == NumberPatternType.Text && !((CellsTextFormatter)(object)formatters[1]).StaticContentOnly)
						{
							formatter = formatters[1];
							formatters = new ICellsFormatter[1] { formatters[0] };
							conditions = new FormatSpecifiedCondition[1]
							{
								new FormatSpecifiedCondition(OperatorType.None, 1.0)
							};
						}
						else
						{
							formatters = new ICellsFormatter[2] { formatters[0], formatters[1] };
							conditions = new FormatSpecifiedCondition[2]
							{
								new FormatSpecifiedCondition(OperatorType.GreaterOrEqual, 0.0),
								new FormatSpecifiedCondition(OperatorType.LessThan, 0.0)
							};
						}
						break;
					case 3:
						if (formatters[2].NumberPatternType == NumberPatternType.Text && !((CellsTextFormatter)(object)formatters[2]).StaticContentOnly)
						{
							formatter = formatters[2];
							formatters = new ICellsFormatter[2] { formatters[0], formatters[1] };
							if (freeCount < sectionCount)
							{
								FormatSpecifiedCondition[] newConditions = new FormatSpecifiedCondition[2];
								if (conditions[0] != null)
								{
									newConditions[0] = conditions[0];
									// The None condition's operand is 2.0 when an explicit
									// condition's operand is nonzero, and 0.0 otherwise.
									newConditions[1] = new FormatSpecifiedCondition(OperatorType.None, (!NumberHelper.IsZero(conditions[0].Operand)) ? 2.0 : 0.0);
								}
								else
								{
									newConditions[0] = new FormatSpecifiedCondition(OperatorType.GreaterOrEqual, 0.0);
									if (conditions[1] != null)
									{
										newConditions[1] = conditions[1];
									}
									else
									{
										newConditions[1] = new FormatSpecifiedCondition(OperatorType.None, 0.0);
									}
								}
								conditions = newConditions;
							}
							else
							{
								conditions = new FormatSpecifiedCondition[2]
								{
									new FormatSpecifiedCondition(OperatorType.GreaterOrEqual, 0.0),
									new FormatSpecifiedCondition(OperatorType.None, 0.0)
								};
							}
						}
						else
						{
							formatters = new ICellsFormatter[3] { formatters[0], formatters[1], formatters[2] };
							if (freeCount < sectionCount && conditions[2] == null)
							{
								FormatSpecifiedCondition[] newConditions = new FormatSpecifiedCondition[3];
								if (conditions[0] != null)
								{
									newConditions[0] = conditions[0];
									newConditions[1] = new FormatSpecifiedCondition(OperatorType.LessThan, 0.0);
									newConditions[2] = new FormatSpecifiedCondition(OperatorType.None, (!NumberHelper.IsZero(conditions[0].Operand)) ? 2.0 : 0.0);
								}
								else
								{
									newConditions[0] = new FormatSpecifiedCondition(OperatorType.GreaterThan, 0.0);
									newConditions[1] = conditions[1];
									newConditions[2] = new FormatSpecifiedCondition(OperatorType.None, (!NumberHelper.IsZero(conditions[1].Operand)) ? 2.0 : 0.0);
								}
								conditions = newConditions;
							}
							else
							{
								conditions = new FormatSpecifiedCondition[3]
								{
									new FormatSpecifiedCondition(OperatorType.GreaterThan, 0.0),
									new FormatSpecifiedCondition(OperatorType.LessThan, 0.0),
									new FormatSpecifiedCondition(OperatorType.None, 0.0)
								};
							}
						}
						break;
					case 4:
						formatter = formatters[3];
						formatters = new ICellsFormatter[3] { formatters[0], formatters[1], formatters[2] };
						if (conditions[0] != null)
						{
							FormatSpecifiedCondition[] newConditions = new FormatSpecifiedCondition[3];
							newConditions[0] = conditions[0];
							if (conditions[1] != null)
							{
								newConditions[1] = conditions[1];
								newConditions[2] = new FormatSpecifiedCondition(OperatorType.None, (!NumberHelper.IsZero(conditions[0].Operand) || !NumberHelper.IsZero(conditions[1].Operand)) ? 2.0 : 0.0);
							}
							else
							{
								newConditions[1] = new FormatSpecifiedCondition(OperatorType.LessThan, 0.0);
								newConditions[2] = new FormatSpecifiedCondition(OperatorType.None, (!NumberHelper.IsZero(conditions[0].Operand)) ? 2.0 : 0.0);
							}
							conditions = newConditions;
						}
						else if (conditions[1] != null)
						{
							FormatSpecifiedCondition[] newConditions = new FormatSpecifiedCondition[3];
							newConditions[0] = new FormatSpecifiedCondition(OperatorType.GreaterThan, 0.0);
							newConditions[1] = conditions[1];
							newConditions[2] = new FormatSpecifiedCondition(OperatorType.None, (!NumberHelper.IsZero(conditions[1].Operand)) ? 2.0 : 0.0);
							conditions = newConditions;
						}
						else
						{
							conditions = new FormatSpecifiedCondition[3]
							{
								new FormatSpecifiedCondition(OperatorType.GreaterThan, 0.0),
								new FormatSpecifiedCondition(OperatorType.LessThan, 0.0),
								new FormatSpecifiedCondition(OperatorType.None, 0.0)
							};
						}
						break;
					}
				}
				// The combination gets fresh params whose Pattern is the whole string, and it is
				// cached under that string. A single section returns its own formatter, which is
				// already cached under its section key.
				cellsFormatterParams = GetInitParams();
				cellsFormatterParams.Pattern = custom;
				formatter = new FormatterCombination(cellsFormatterParams, formatters, conditions, formatter);
				if (cache)
				{
					lock (m_RelInfo)
					{
						if (!m_RelInfo.FormatterCache.Contains(custom))
						{
							m_RelInfo.FormatterCache.Add(custom, formatter);
						}
					}
				}
			}
			return formatter;
		}

		/// <summary>
		/// Params start with only the shared FormatRelInfo set; bracket parsing fills in the rest
		/// during the scan.
		/// </summary>
		private CellsFormatterParams GetInitParams()
		{
			CellsFormatterParams cellsFormatterParams = new CellsFormatterParams();
			cellsFormatterParams.FormatRelInfo = m_RelInfo;
			return cellsFormatterParams;
		}

		/// <summary>
		/// Chooses the formatter class from the current section fields, so it must be called before
		/// Reset. The section LIDs -3072 and -2048 take priority, then General, then m_Type. A
		/// decimal point with no type counts as Number.
		/// </summary>
		private ICellsFormatter BuildFormatter(string pattern, CellsFormatterParams param)
		{
			int lid = param.LID;
			if (lid == -3072 || lid == -2048)
			{
				SimpleDateFormatter simpleDateFormatter = new SimpleDateFormatter(param, pattern, 0);
				if (param.DBNum > 0)
				{
					return simpleDateFormatter.SplitFields();
				}
				return simpleDateFormatter;
			}
			if (m_General)
			{
				// Text after General is built as the tail with m_General cleared, so the recursive
				// call takes the normal path. With no header or tail and plain params, the shared
				// m_RelInfo.GeneralFormatter is returned.
				if (pattern.Length > 0)
				{
					m_General = false;
					m_GeneralTail = BuildFormatter(pattern, param);
				}
				else if (m_GeneralHeader == null && param.IsPlain)
				{
					return m_RelInfo.GeneralFormatter;
				}
				return new CellsGeneralFormatter(param, m_GeneralHeader, m_GeneralTail);
			}
			if (m_DecimalPos > -1 && m_Type == NumberPatternType.None)
			{
				m_Type = NumberPatternType.Number;
			}
			switch (m_Type)
			{
			case NumberPatternType.Number:
				return BuildNumberFormatter(pattern, param);
			case NumberPatternType.DateTime:
				if (m_Simple)
				{
					// ReplacePatternField writes 'H' over 'h' fields in chars, and the pattern is
					// rebuilt only when it reports a change. Split fields are used when the params
					// ask for them.
					if (pattern.Length == 1)
					{
						return new SingleCharFormatter(param, null, null, pattern);
					}
					char[] chars = pattern.ToCharArray();
					if (AbstractCellsFormatter.ReplacePatternField(chars, 0, chars.Length, 'h', 'H'))
					{
						pattern = new string(chars);
					}
					SimpleDateFormatter dateFormatter = new SimpleDateFormatter(param, pattern, 0);
					if (param.NeedSplitDateTimeFields)
					{
						return dateFormatter.SplitFields();
					}
					return dateFormatter;
				}
				return new CombinedDateFormatter(param, pattern).Refactor();
			case NumberPatternType.Fraction:
				// An unconfirmed fraction, with nothing after the slash, is formatted as a number
				// with the slash as literal text.
				if (m_Confirm)
				{
					return new CellsFractionFormatter(param, pattern);
				}
				if (m_Simple)
				{
					return new SimpleNumberFormatter(param, pattern);
				}
				return new CombinedNumberFormatter(param, pattern);
			case NumberPatternType.Scientific:
				if (m_Significand == null)
				{
					return new TextExpFormatter(param, pattern);
				}
				// The sign is read from index 1 of "E+..." or "E-...", and the exponent digits
				// from index 2 are built as their own number formatter.
				return new CellsScientificFormatter(param, pattern[1] == '+', m_Significand, BuildNumberFormatter(pattern.Substring(2), param), m_ZeroSignificand);
			default:
				// This covers Text and None sections. An empty section gives a General formatter
				// when DBNum is set, and a text formatter otherwise.
				if (param.DBNum > 0 && pattern.Length < 1)
				{
					return new CellsGeneralFormatter(param, null, null);
				}
				return new CellsTextFormatter(param, pattern);
			}
		}

		/// <summary>
		/// Returns null unless the integer part of the significand has a '#' or '?'. The IndexOf
		/// check ignores quoting, but the replacement loop skips quoted text, bracket text and
		/// escaped characters. Example: "#.00" becomes "0.00", while "0.00" gives null.
		/// </summary>
		private AbstractNumberFormatter BuildZeroEFormatter(string pattern, CellsFormatterParams param)
		{
			int limit = pattern.IndexOf('#');
			if (limit < 0 || (limit > m_DecimalPos && m_DecimalPos > -1))
			{
				limit = pattern.IndexOf('?');
				if (limit < 0 || (limit > m_DecimalPos && m_DecimalPos > -1))
				{
					return null;
				}
			}
			char[] chars = pattern.ToCharArray();
			limit = ((m_DecimalPos >= 0) ? m_DecimalPos : chars.Length);
			bool replaced = false;
			bool inLiteral = false;
			char closing = '"';
			for (int i = 0; i < limit; i++)
			{
				if (inLiteral)
				{
					if (chars[i] == closing)
					{
						inLiteral = false;
					}
					continue;
				}
				switch (chars[i])
				{
				case '?':
				case '#':
					replaced = true;
					chars[i] = '0';
					break;
				case '[':
					inLiteral = true;
					closing = ']';
					break;
				case '"':
					inLiteral = true;
					closing = '"';
					break;
				case '\\':
					i++;
					break;
				}
			}
			if (replaced)
			{
				return BuildNumberFormatter(new string(chars), param);
			}
			return null;
		}

		/// <summary>
		/// A SimpleNumberFormatter is used only when the section is simple and the decimal point is
		/// neither first nor last. When a decimal point is present, it must also sit between '0' or
		/// '#' on both sides. "0.00" qualifies, while "0." and "0,.0" get a
		/// CombinedNumberFormatter.
		/// </summary>
		private AbstractNumberFormatter BuildNumberFormatter(string pattern, CellsFormatterParams param)
		{
			if (m_Simple && m_DecimalPos != 0 && m_DecimalPos != pattern.Length - 1)
			{
				if (m_DecimalPos <= 0 || (SimpleForNumber(pattern[m_DecimalPos - 1]) && SimpleForNumber(pattern[m_DecimalPos + 1])))
				{
					return new SimpleNumberFormatter(param, pattern);
				}
				return new CombinedNumberFormatter(param, pattern);
			}
			return new CombinedNumberFormatter(param, pattern);
		}

		/// <summary>
		/// True only for the digit placeholders '0' and '#'.
		/// </summary>
		private bool SimpleForNumber(char c)
		{
			if (c != '0')
			{
				return c == '#';
			}
			return true;
		}
	}
}
