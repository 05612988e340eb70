/*
 * Splits a custom date/time number-format pattern into an ordered array of part formatters and
 * concatenates their output when formatting. The constructor scans the pattern once, keeping
 * pending text in a StringBuilder and tracking it with two flags. isSimple marks text bound for a
 * SimpleDateFormatter; hasPlaceHolder marks text after '*' or '_', which becomes a
 * CellsTextFormatter. Other pending text becomes the Header of the next special field, such as
 * weekday, era, AM/PM, elapsed time or fractional seconds. The scan also picks the rounding step
 * for the finest seconds field shown, and Format adds it once before every part formats.
 */
using Aspose.Cells.Core.Performance;
using Aspose.Cells.Internal.Porting;
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Aspose.Cells.Format
{
	internal class CombinedDateFormatter : AbstractDateFormatter
	{
		/// <summary>
		/// Parts in pattern order. Format concatenates their output, and Refactor returns the part
		/// itself when there is exactly one.
		/// </summary>
		private readonly ICellsFormatter[] m_Formatters;

		private readonly bool m_NeedNumber;

		private readonly bool m_NeedDateTime;

		/// <summary>
		/// Half of the smallest shown seconds unit in milliseconds: 500 for whole seconds, 50 for
		/// s.0, 5 for s.00, 0 for three or more digits.
		/// </summary>
		private readonly int m_AddMilliSecond;

		/// <summary>
		/// Latest DateTime that can still get m_AddMilliSecond added without passing
		/// DateTime.MaxValue; later values are masked instead of rounded.
		/// </summary>
		private readonly DateTime m_MaxRoundable;

		/// <summary>
		/// A null filteredPattern falls back to formatterParams.Pattern.
		/// </summary>
		internal CombinedDateFormatter(CellsFormatterParams formatterParams, string filteredPattern)
			: base(formatterParams)
		{
			if (filteredPattern == null)
			{
				filteredPattern = formatterParams.Pattern;
			}
			bool needNumber = false;
			bool needDateTime = false;
			int addMilliSecond = 500;
			// pattern[start..pos) is literal text not yet copied into sb; each branch copies it
			// before handling its own token.
			bool isSimple = false;
			bool hasPlaceHolder = false;
			bool hasEra = false;
			char[] pattern = filteredPattern.ToCharArray();
			ArrayList formatterList = new ArrayList(3);
			StringBuilder sb = new StringBuilder(pattern.Length);
			// The rewritten pattern is used only when FixCommonPattern reports a change and
			// produced text; sb is then cleared to collect parts.
			if (FixCommonPattern(pattern, 0, pattern.Length, sb) && sb.Length > 0)
			{
				pattern = PalString.ToCharArray(sb);
				sb.Length = 0;
			}
			int pos = 0;
			int length = pattern.Length;
			int start = 0;
			while (pos < length)
			{
				switch (pattern[pos])
				{
				// [h], [m] and [s] (any case, any repeat) become elapsed-total fields and make the
				// formatter need the numeric value. Other bracket content goes to
				// InitFromSquareBracket, which returns the position after it.
				case '[':
				{
					if (start < pos)
					{
						sb.Append(pattern, start, pos - start);
					}
					if (pos + 1 < length)
					{
						int totalType = -1;
						switch (pattern[pos + 1])
						{
						case 'h':
						case 'H':
							totalType = 0;
							break;
						case 'm':
						case 'M':
							totalType = 1;
							break;
						case 's':
						case 'S':
							totalType = 2;
							break;
						}
						if (totalType > -1)
						{
							needNumber = true;
							pos += 2;
							int fieldStart = pos;
							while (pos < length && pattern[pos] != ']')
							{
								pos++;
							}
							pos++;
							// Width counts the letters after the first one plus one. For "[hh]",
							// fieldStart is 2, pos ends at 4 past ']', so the width is 2.
							AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, new SpecialTotalTime(m_Params, m_Fields, null, null, totalType, pos - fieldStart));
							isSimple = false;
							hasPlaceHolder = false;
							start = pos;
							break;
						}
					}
					pos = (start = m_Params.InitFromSquareBracket(pattern, pos, length, sb, false));
					break;
				}
				case 'y':
				{
					// Once an era token 'g' has been seen, a run of 'y' is printed as a long
					// non-graphical era instead of a year.
					if (hasEra)
					{
						if (start < pos)
						{
							sb.Append(pattern, start, pos - start);
						}
						pos++;
						while (pos < pattern.Length && pattern[pos] == 'y')
						{
							pos++;
						}
						AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, new SpecialEra(m_Params, m_Fields, null, null, isLong: true, graphical: false));
						isSimple = false;
						hasPlaceHolder = false;
						start = pos;
						break;
					}
					short lid = m_Params.LID;
					if (lid == 0)
					{
						lid = (short)m_Params.FormatRelInfo.CultureInfo.LCID;
					}
					// For locale IDs 17 and 1041 (explicit LID, or the culture's LCID when LID is
					// 0), a run of 'y' becomes a graphical era field, long when three or more 'y'
					// follow.
					if (lid == 17 || lid == 1041)
					{
						if (start < pos)
						{
							sb.Append(pattern, start, pos - start);
						}
						int yearCount = 1;
						pos++;
						while (pos < pattern.Length && pattern[pos] == 'y')
						{
							yearCount++;
							pos++;
						}
						AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, new SpecialEra(m_Params, m_Fields, null, null, yearCount > 2, graphical: true));
						isSimple = false;
						hasPlaceHolder = false;
						start = pos;
						break;
					}
					// Ordinary date letters after a '*' or '_' first close the placeholder part,
					// so the fill text and the date text stay in separate parts.
					if (hasPlaceHolder)
					{
						if (start < pos)
						{
							sb.Append(pattern, start, pos - start);
						}
						AddPlaceHolder(formatterList, sb);
						hasPlaceHolder = false;
						start = pos;
					}
					isSimple = true;
					pos++;
					break;
				}
				case 'H':
				case 'h':
				case 'm':
				case 's':
				{
					if (hasPlaceHolder)
					{
						if (start < pos)
						{
							sb.Append(pattern, start, pos - start);
						}
						AddPlaceHolder(formatterList, sb);
						hasPlaceHolder = false;
						start = pos;
					}
					isSimple = true;
					pos++;
					break;
				}
				case 'd':
				{
					// "ddd" gives a short weekday and "dddd" or longer a long weekday. One or two
					// 'd' stay in the simple pattern as the day number.
					if (pos + 2 < length && pattern[pos + 1] == 'd' && pattern[pos + 2] == 'd')
					{
						if (start < pos)
						{
							sb.Append(pattern, start, pos - start);
						}
						pos += 3;
						AbstractSpecialDateFormatter weekDay;
						if (pos < length && pattern[pos] == 'd')
						{
							weekDay = new SpecialWeekDay(m_Params, m_Fields, null, null, isLong: true);
							pos++;
							while (pos < length && pattern[pos] == 'd')
							{
								pos++;
							}
						}
						else
						{
							weekDay = new SpecialWeekDay(m_Params, m_Fields, null, null, isLong: false);
						}
						AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, weekDay);
						SetHasField(DateTimeFieldType.WeekDay);
						isSimple = false;
						hasPlaceHolder = false;
						start = pos;
					}
					else
					{
						if (hasPlaceHolder)
						{
							if (start < pos)
							{
								sb.Append(pattern, start, pos - start);
							}
							AddPlaceHolder(formatterList, sb);
							hasPlaceHolder = false;
							start = pos;
						}
						isSimple = true;
						pos++;
					}
					break;
				}
				case 'b':
				case 'B':
				{
					if (start < pos)
					{
						sb.Append(pattern, start, pos - start);
					}
					int bStart = pos;
					// The run matches 'b' or 'B' in either case; three or more letters select 'B',
					// fewer select 'b', and the Year field is marked.
					for (pos++; pos < length && (pattern[pos] | 0x20) == 98; pos++)
					{
					}
					AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, new SingleCharFormatter(m_Params, m_Fields, (string)null, (string)null, (pos - bStart > 2) ? 'B' : 'b'));
					SetHasField(DateTimeFieldType.Year);
					isSimple = false;
					hasPlaceHolder = false;
					start = pos;
					break;
				}
				case 'e':
				case 'E':
				{
					if (start < pos)
					{
						sb.Append(pattern, start, pos - start);
					}
					pos++;
					bool eraLong;
					// One 'e' gives a short era and two or more a long one. The flags below may
					// then override it.
					if (pos < length)
					{
						if ((pattern[pos] | 0x20) == 101)
						{
							pos++;
							eraLong = true;
							if (pos < length && (pattern[pos] | 0x20) == 101)
							{
								do
								{
									pos++;
								}
								while (pos != length && (pattern[pos] | 0x20) == 101);
							}
						}
						else
						{
							eraLong = false;
						}
					}
					else
					{
						eraLong = false;
					}
					bool eraGraphical;
					// Without an earlier 'g', locale IDs 17 and 1041 keep the non-graphical era,
					// while every other locale forces a graphical long era.
					if (hasEra)
					{
						eraGraphical = false;
					}
					else
					{
						short eraLid = m_Params.LID;
						if (eraLid == 0)
						{
							eraLid = (short)m_Params.FormatRelInfo.CultureInfo.LCID;
						}
						if (eraLid == 17 || eraLid == 1041)
						{
							eraGraphical = false;
						}
						else
						{
							eraGraphical = true;
							eraLong = true;
						}
					}
					AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, new SpecialEra(m_Params, m_Fields, null, null, eraLong, eraGraphical));
					isSimple = false;
					hasPlaceHolder = false;
					start = pos;
					break;
				}
				case 'g':
				case 'G':
				{
					if (start < pos)
					{
						sb.Append(pattern, start, pos - start);
					}
					hasEra = true;
					int gCount = 1;
					pos++;
					// The run of 'g' in either case is counted up to three; extra letters are
					// consumed but not counted.
					if (pos < length && (pattern[pos] | 0x20) == 103)
					{
						gCount++;
						pos++;
						if (pos < length && (pattern[pos] | 0x20) == 103)
						{
							gCount++;
							pos++;
							if (pos < length && (pattern[pos] | 0x20) == 103)
							{
								do
								{
									pos++;
								}
								while (pos != length && (pattern[pos] | 0x20) == 103);
							}
						}
					}
					AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, new SpecialG(m_Params, m_Fields, gCount, null, null));
					isSimple = false;
					hasPlaceHolder = false;
					start = pos;
					break;
				}
				case 'M':
				{
					int monthStart = pos;
					for (pos++; pos < length && pattern[pos] == 'M'; pos++)
					{
					}
					// Run length picks the month form: 1–2 number, 3 short name, 4 long name, 5
					// SpecialMMMMM. Six or more get no branch and stay in the literal span.
					switch (pos - monthStart)
					{
					case 1:
					case 2:
						if (hasPlaceHolder)
						{
							if (start < monthStart)
							{
								sb.Append(pattern, start, monthStart - start);
							}
							AddPlaceHolder(formatterList, sb);
							hasPlaceHolder = false;
							start = pos;
						}
						isSimple = true;
						break;
					case 3:
					case 4:
					{
						isSimple = true;
						if (hasPlaceHolder)
						{
							if (start < monthStart)
							{
								sb.Append(pattern, start, monthStart - start);
							}
							AddPlaceHolder(formatterList, sb);
							hasPlaceHolder = false;
							start = pos;
							// After a placeholder the substituted month-name text is appended
							// directly, and start skips the original letters.
							sb.Append((pos - monthStart == 3) ? AbstractDateFormatter.GetProgPatternTextMonthShort(m_Fields) : AbstractDateFormatter.GetProgPatternTextMonthLong(m_Fields));
							break;
						}
						string defaultPattern = "";
						string progPattern = "";
						if (pos - monthStart == 3)
						{
							defaultPattern = "MMM";
							progPattern = AbstractDateFormatter.GetProgPatternTextMonthShort(m_Fields);
						}
						else
						{
							defaultPattern = "MMMM";
							progPattern = AbstractDateFormatter.GetProgPatternTextMonthLong(m_Fields);
						}
						// A substitute of a different length cannot overwrite the pattern in
						// place, so the preceding literal and the substitute are copied into sb
						// and the letters skipped.
						if (progPattern.Length != defaultPattern.Length)
						{
							if (start < monthStart)
							{
								sb.Append(pattern, start, monthStart - start);
							}
							sb.Append(progPattern);
							start = pos;
							break;
						}
						if (progPattern != defaultPattern)
						{
							// An equal-length substitute is written over the original letters in
							// the array, so the normal span copy later picks it up unchanged.
							for (int idx = progPattern.Length - 1; idx > -1; idx--)
							{
								pattern[monthStart + idx] = progPattern[idx];
							}
						}
						break;
					}
					case 5:
						if (start < monthStart)
						{
							sb.Append(pattern, start, monthStart - start);
						}
						AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, new SpecialMMMMM(m_Params, m_Fields, null, null));
						isSimple = false;
						hasPlaceHolder = false;
						start = pos;
						break;
					}
					break;
				}
				case '*':
				case '_':
				{
					// A pending simple segment is closed first. start stays at the '*' or '_', so
					// the marker and its following character go into the placeholder's text.
					if (isSimple)
					{
						if (start < pos)
						{
							sb.Append(pattern, start, pos - start);
						}
						start = pos;
						formatterList.Add(sb.ToString());
						sb.Length = 0;
						isSimple = false;
					}
					hasPlaceHolder = true;
					// Skips the marker and the single character it applies to.
					pos += 2;
					break;
				}
				case '.':
				{
					// Only "s.0…" starts fractional seconds; any other '.' stays in the literal
					// span.
					if (pos <= 0 || pattern[pos - 1] != 's' || pos + 1 >= pattern.Length || pattern[pos + 1] != '0')
					{
						pos++;
						break;
					}
					if (start < pos)
					{
						sb.Append(pattern, start, pos - start);
					}
					pos += 2;
					int digits = pos;
					while (pos < length && pattern[pos] == '0')
					{
						pos++;
					}
					// digits counts the zeros. For "s.000", pos stops after the second 0, the loop
					// consumes the third, and digits is 2 + 1 = 3.
					digits = pos - digits + 1;
					AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, new SpecialMilliSecond(m_Params, m_Fields, null, null, digits));
					isSimple = false;
					hasPlaceHolder = false;
					start = pos;
					// Math.Min keeps the smallest step when several fraction fields appear, and
					// three or more digits disable rounding.
					if (digits == 1)
					{
						addMilliSecond = Math.Min(50, addMilliSecond);
					}
					else if (digits == 2)
					{
						addMilliSecond = Math.Min(5, addMilliSecond);
					}
					else
					{
						addMilliSecond = 0;
					}
					break;
				}
				// "aaa"/"aaaa" are weekday tokens, "A/P" and "AM/PM" are AM/PM tokens; anything
				// else falls through to KeepPatternField.
				case 'A':
				case 'a':
					if (pos + 2 < length)
					{
						switch (pattern[pos + 1])
						{
						case 'A':
						case 'a':
							if (pos + 2 < length && (pattern[pos + 2] | 0x20) == 97)
							{
								if (start < pos)
								{
									sb.Append(pattern, start, pos - start);
								}
								pos += 3;
								AbstractSpecialDateFormatter weekDayFormatter;
								if (pos < length && (pattern[pos] | 0x20) == 97)
								{
									weekDayFormatter = new SpecialWeekDay(m_Params, m_Fields, null, null, isLong: true);
									pos++;
									while (pos < length && (pattern[pos] | 0x20) == 97)
									{
										pos++;
									}
								}
								else
								{
									weekDayFormatter = new SpecialWeekDay(m_Params, m_Fields, null, null, isLong: false);
								}
								AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, weekDayFormatter);
								SetHasField(DateTimeFieldType.WeekDay);
								isSimple = false;
								hasPlaceHolder = false;
								start = pos;
								continue;
							}
							break;
						case '/':
						{
							if (pattern[pos + 2] != 'p' && pattern[pos + 2] != 'P')
							{
								break;
							}
							if (start < pos)
							{
								sb.Append(pattern, start, pos - start);
							}
							SpecialAmPm specialAmPm = null;
							// With no LID the pattern's own letters are printed, keeping their
							// case. With a LID the culture's designators are used.
							specialAmPm = ((m_Params.LID == 0) ? new SpecialAmPm(m_Params, m_Fields, null, null, new string(pattern, pos, 1), new string(pattern, pos + 2, 1)) : new SpecialAmPm(m_Params, m_Fields, null, null, CustomImplementationFactory.Instance.CreateCultureInfo(m_Params.LID).DateTimeFormat.AMDesignator, CustomImplementationFactory.Instance.CreateCultureInfo(m_Params.LID).DateTimeFormat.PMDesignator));
							AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, specialAmPm);
							isSimple = false;
							hasPlaceHolder = false;
							SetHasField(DateTimeFieldType.AmPm);
							pos += 3;
							start = pos;
							continue;
						}
						case 'M':
						case 'm':
						{
							if (pattern[pos + 2] != '/' || pos + 4 >= pattern.Length || (pattern[pos + 3] != 'p' && pattern[pos + 3] != 'P') || (pattern[pos + 4] != 'm' && pattern[pos + 4] != 'M'))
							{
								break;
							}
							if (start < pos)
							{
								sb.Append(pattern, start, pos - start);
							}
							SpecialAmPm specialAmPm2 = null;
							specialAmPm2 = ((m_Params.LID == 0) ? new SpecialAmPm(m_Params, m_Fields, null, null, new string(pattern, pos, 2), new string(pattern, pos + 3, 2)) : new SpecialAmPm(m_Params, m_Fields, null, null, CustomImplementationFactory.Instance.CreateCultureInfo(m_Params.LID).DateTimeFormat.AMDesignator, CustomImplementationFactory.Instance.CreateCultureInfo(m_Params.LID).DateTimeFormat.PMDesignator));
							AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, specialAmPm2);
							isSimple = false;
							hasPlaceHolder = false;
							SetHasField(DateTimeFieldType.AmPm);
							pos += 5;
							start = pos;
							continue;
						}
						}
					}
					// A negative result encodes the next position as -(pos + 1); start moves there
					// so the handled span is not copied again.
					pos = KeepPatternField(pattern, pos, length, start, sb);
					if (pos < 0)
					{
						pos = -pos - 1;
						start = pos;
					}
					break;
				case '上':
				{
					// Matches a five-character AM/PM marker built from Constants.ChineseAm, '/',
					// and Constants.ChinesePm. Without a full match the character is copied to sb
					// as a literal.
					if (pos + 4 < length && pattern[pos + 1] == Constants.ChineseAm[1] && pattern[pos + 2] == '/' && pattern[pos + 3] == Constants.ChinesePm[0] && pattern[pos + 4] == Constants.ChinesePm[1])
					{
						if (start < pos)
						{
							sb.Append(pattern, start, pos - start);
						}
						AddSpecialFormatter(formatterList, sb, isSimple, hasPlaceHolder, new SpecialAmPm(m_Params, m_Fields, null, null, new string(pattern, pos, 2), new string(pattern, pos + 3, 2)));
						isSimple = false;
						hasPlaceHolder = false;
						SetHasField(DateTimeFieldType.AmPm);
						pos += 5;
						start = pos;
					}
					else
					{
						if (start < pos)
						{
							sb.Append(pattern, start, pos - start);
						}
						sb.Append(pattern[pos]);
						pos++;
						start = pos;
					}
					break;
				}
				default:
					pos = KeepPatternField(pattern, pos, length, start, sb);
					if (pos < 0)
					{
						pos = -pos - 1;
						start = pos;
					}
					break;
				}
			}
			// Leftover text follows the same rules as a field boundary. Plain trailing literals
			// become the Tail of the last part, or a string part if there is none.
			if (start < pos)
			{
				sb.Append(pattern, start, pos - start);
			}
			if (isSimple)
			{
				formatterList.Add(sb.ToString());
			}
			else if (hasPlaceHolder)
			{
				AddPlaceHolder(formatterList, sb);
				hasPlaceHolder = false;
			}
			else if (sb.Length > 0)
			{
				if (formatterList.Count > 0)
				{
					((AbstractSpecialDateFormatter)formatterList[formatterList.Count - 1]).Tail = ToPlainText(sb);
				}
				else
				{
					formatterList.Add(sb.ToString());
				}
			}
			if (formatterList.Count > 0)
			{
				SimpleDateFormatter firstSimple = null;
				ICellsFormatter[] formatters = new ICellsFormatter[formatterList.Count];
				m_Formatters = formatters;
				for (int i = 0; i < formatters.Length; i++)
				{
					if (formatterList[i] is string)
					{
						string part = (string)formatterList[i];
						// A string that is only "h" or "H" becomes a standalone hour field instead
						// of a SimpleDateFormatter.
						if (part.Length == 1 && (part[0] | 0x20) == 104)
						{
							needDateTime = true;
							SpecialField hourField = new SpecialField(this, (string)null, (string)null, DateTimeFieldType.Hour, false);
							formatters[i] = hourField;
						}
						else
						{
							char[] partChars = part.ToCharArray();
							// When the pattern has an AM/PM field, hours are switched to 12-hour
							// 'h'; otherwise 'h' is switched to 24-hour 'H'.
							if (HasField(DateTimeFieldType.AmPm))
							{
								if (AbstractCellsFormatter.ReplacePatternField(partChars, 0, partChars.Length, 'H', 'h'))
								{
									part = new string(partChars);
								}
							}
							else if (AbstractCellsFormatter.ReplacePatternField(partChars, 0, partChars.Length, 'h', 'H'))
							{
								part = new string(partChars);
							}
							SimpleDateFormatter simple;
							// Later simple parts are derived from the first one instead of being
							// built separately from m_Params.
							if (firstSimple == null)
							{
								simple = new SimpleDateFormatter(m_Params, part, m_Fields);
								firstSimple = simple;
							}
							else
							{
								simple = firstSimple.DeriveByFixedPattern(part, m_Fields);
							}
							needDateTime = true;
							if (m_Params.NeedSplitDateTimeFields)
							{
								formatters[i] = simple.SplitFields();
							}
							else
							{
								formatters[i] = simple;
							}
						}
					}
					else
					{
						formatters[i] = (ICellsFormatter)formatterList[i];
						// Non-string parts set needDateTime only if they are date formatters that
						// report needing it; text placeholders never do.
						if (!needDateTime && formatters[i].NumberPatternType == NumberPatternType.DateTime)
						{
							needDateTime = ((AbstractDateFormatter)formatters[i]).NeedDateTime;
						}
					}
				}
			}
			else
			{
				m_Formatters = null;
			}
			m_NeedNumber = needNumber;
			m_NeedDateTime = needDateTime;
			m_AddMilliSecond = addMilliSecond;
			// The bound is computed once here so Format can check a value with one comparison.
			if (addMilliSecond > 0)
			{
				m_MaxRoundable = DateTime.MaxValue.AddMilliseconds(-addMilliSecond);
			}
			else
			{
				m_MaxRoundable = DateTime.MaxValue;
			}
		}

		/// <summary>
		/// Takes parts already built, with no rounding and no numeric need, and always reports that
		/// it needs a DateTime.
		/// </summary>
		internal CombinedDateFormatter(CellsFormatterParams formatterParams, ICellsFormatter[] formatters, int fields)
			: base(formatterParams)
		{
			m_Fields = fields;
			m_Formatters = formatters;
			m_NeedNumber = false;
			m_NeedDateTime = true;
			m_AddMilliSecond = 0;
			m_MaxRoundable = DateTime.MaxValue;
		}

		/// <summary>
		/// A single part is returned on its own so callers skip the combining loop.
		/// </summary>
		internal ICellsFormatter Refactor()
		{
			if (m_Formatters.Length == 1)
			{
				return m_Formatters[0];
			}
			return this;
		}

		internal override FormattedInfo Format(FormatOptions options, DateTime dt, double dv, bool round, NumberPatternType npt)
		{
			// Rounding is applied once for the whole pattern, and dv is recomputed so date and
			// number parts agree. Each part then gets round: false so it does not round again.
			if (round && m_AddMilliSecond != 0 && NeedDateTime)
			{
				if (dt.CompareTo(m_MaxRoundable) > 0)
				{
					return FormattedInfo.CreateMaskedInstance(NumberPatternType.DateTime, m_Params.FormattedColorOption, options.CharForUndisplayable);
				}
				dt = dt.AddMilliseconds(m_AddMilliSecond);
				dv = ToDouble(dt);
			}
			FormattedInfo result = null;
			for (int i = 0; i < m_Formatters.Length; i++)
			{
				FormattedInfo info;
				if (m_Formatters[i].NumberPatternType == NumberPatternType.Text)
				{
					// Placeholder parts format a dummy 0.0 because their output does not depend on
					// the value.
					info = ((CellsTextFormatter)m_Formatters[i]).Format(options, TypeCode.Double, 0.0, npt);
				}
				else
				{
					info = ((AbstractDateFormatter)m_Formatters[i]).Format(options, dt, dv, round: false, npt);
				}
				if (result == null)
				{
					result = info;
				}
				else
				{
					result = result.Append(info, npt);
				}
			}
			return result;
		}

		/// <summary>
		/// Pending text is flushed by state: a simple segment becomes a string part, placeholder
		/// text becomes a text part, and otherwise plain text becomes the special's Header.
		/// </summary>
		private void AddSpecialFormatter(ArrayList alFormatter, StringBuilder sb, bool isSimpleFormatter, bool hasPlaceHolder, AbstractSpecialDateFormatter special)
		{
			if (isSimpleFormatter)
			{
				alFormatter.Add(sb.ToString());
				sb.Length = 0;
			}
			else if (hasPlaceHolder)
			{
				AddPlaceHolder(alFormatter, sb);
			}
			else if (sb.Length > 0)
			{
				special.Header = ToPlainText(sb);
			}
			alFormatter.Add(special);
		}

		private void AddPlaceHolder(ArrayList alFormatter, StringBuilder sb)
		{
			CellsTextFormatter surr = new CellsTextFormatter(m_Params, sb.ToString());
			sb.Length = 0;
			alFormatter.Add(surr);
		}

		/// <summary>
		/// Removes backslashes and double quotes but keeps the characters they protect. For
		/// example, "ab"c becomes abc, and \" keeps the quote because the loop steps over the
		/// character after a removed backslash. sb is cleared afterwards.
		/// </summary>
		private string ToPlainText(StringBuilder sb)
		{
			for (int i = 0; i < sb.Length; i++)
			{
				switch (sb[i])
				{
				case '\\':
					sb.Remove(i, 1);
					break;
				case '"':
					sb.Remove(i, 1);
					while (i < sb.Length)
					{
						if (sb[i] == '"')
						{
							sb.Remove(i, 1);
							// Steps back so the outer loop's increment resumes right after the
							// removed closing quote.
							i--;
							break;
						}
						i++;
					}
					break;
				}
			}
			string result = sb.ToString();
			sb.Length = 0;
			return result;
		}

		public override bool NeedNumber => m_NeedNumber;

		public override bool NeedDateTime => m_NeedDateTime;

		public override NumberPatternType NumberPatternType => NumberPatternType.DateTime;

		public override bool OnFormatRelInfoChanged(FormatRelInfo relInfo)
		{
			// Returns false at once for LID -2048 or -3072. Otherwise it returns true only when
			// every part accepts the new FormatRelInfo.
			if (m_Params.LID == -2048 || m_Params.LID == -3072)
			{
				return false;
			}
			ICellsFormatter[] formatters = m_Formatters;
			for (int i = 0; i < formatters.Length; i++)
			{
				if (!formatters[i].OnFormatRelInfoChanged(relInfo))
				{
					return false;
				}
			}
			return true;
		}
	}
}
