/*
 * Parses a date/time number-format pattern into an ordered list of entries and formats a date by
 * joining their outputs. The constructor scans the pattern once, holding literal text in a buffer.
 * Plain letters (h, m, s, short d, y, M, MM) stay as raw text for a NumericFormatter, while
 * elapsed brackets, eras, day and month names, AM/PM markers and fractional seconds become their
 * own formatter objects through AddSection. Text before a * or _ fill becomes a
 * NumberFormatSection. Format then optionally rounds the time and runs each entry in order.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using Aspose.Cells;

internal sealed class DateFormatSection : CellRecord
{
	/// <summary>
	/// Null when the pattern produces no pieces at all.
	/// </summary>
	private readonly FormatEntry[] entries;
	private readonly bool hasElapsed;
	private readonly bool hasTime;
	/// <summary>
	/// Amount added before formatting: 500 with no fraction digits, 50 for one digit, 5 for two, 0
	/// for three or more.
	/// </summary>
	private readonly int roundMilliseconds;
	/// <summary>
	/// DateTime.MaxValue minus the rounding amount, so adding roundMilliseconds can never pass
	/// MaxValue.
	/// </summary>
	private readonly System.DateTime maxDate;
	internal DateFormatSection(FormatContext2 rec, string pattern) : base(rec)
	{
		// A null pattern falls back to the context's own pattern.
		if (pattern == null)
		{
			pattern = rec.GetPattern();
		}
		int pos;
		int len;
		char[] pch = pattern.ToCharArray();
		StringBuilder sb = new StringBuilder(pch.Length);
		int record = 500;
		bool needTime = false;
		bool needDate = false;
		bool needDateTimeEra = false;
		bool hasSkipping = false;
		bool timeBased = false;
		// TryNormalize may write a rewritten pattern into sb; only a non-empty rewrite replaces
		// pch, and sb is cleared for reuse.
		if (TryNormalize(pch, 0, pch.Length, sb))
		{
			if (sb.Length > 0)
			{
				pch = StringHelper.ToCharArray(sb);
				sb.Length = 0;
			}
		}
		ArrayList fmts = new ArrayList(3);
		pos = 0;
		len = pch.Length;
		int start = 0;
		// Each case advances pos; text from start to pos is pending literal text, copied into sb
		// just before something is emitted, after which start moves to pos. needTime marks raw
		// text waiting for a NumericFormatter, and needDate marks text waiting for a number
		// section.
		while (pos < len)
		{
			switch (pch[pos])
			{
				case '[':
				{
					if (start < pos)
					{
						sb.Append(pch, start, pos - start);
					}
					// The string may contain skipping part.
					if (pos + 1 < len)
					{
						// v2 picks hour (0), minute (1) or second (2) for an elapsed bracket such
						// as [h] or [mm].
						int v2 = -1;
						switch (pch[pos + 1])
						{
							case 'H':
							case 'h':
								v2 = 0;
								break;
							case 'M':
							case 'm':
								v2 = 1;
								break;
							case 'S':
							case 's':
								v2 = 2;
								break;
						}
						if (v2 > -1)
						{
							// Set skipping indicator here.
							hasSkipping = true;
							// Skips the bracket and first letter, then runs to just past the
							// closing bracket. For "[hh]" this yields pos 4 and literalStart 2, so
							// the length passed on is 2, one per letter.
							pos += 2;
							int literalStart = pos;
							while (pos < len && pch[pos] != ']')
							{
								pos++;
							}
							pos++;
							AddSection(fmts, sb, needTime, needDate, new DurationFormatter(Info, SectionType, null, null, v2, pos - literalStart));
							needTime = false;
							needDate = false;
							start = pos;
							break;
						}
					}
					// Other brackets go to LookUpKeyword, which returns the position to resume
					// scanning from.
					pos = Info.LookUpKeyword(pch, pos, len, sb, false);
					start = pos;
					break;
				}
				case 'y': // Year pattern.
				{
					// After an era (g) marker, the whole y run becomes a YearElement in full form.
					if (needDateTimeEra)
					{
						if (start < pos)
						{
							sb.Append(pch, start, pos - start);
						}
						pos++;
						while (pos < pch.Length && pch[pos] == 'y')
						{
							pos++;
						}
						AddSection(fmts, sb, needTime, needDate, new YearElement(Info, SectionType, null, null, true, false));
						needTime = false;
						needDate = false;
						start = pos;
					}
					else
					{
						int lang = Info.GetLanguageId();
						// Language id 0 falls back to the culture's LCID.
						if (lang == 0)
						{
							lang = Info.GetSettings().GetCulture().LCID;
						}
						// For language id 0x11 or 0x411 the y run becomes a YearElement, in full
						// form when there are more than two y's.
						if (lang == 0x11 || lang == 0x411)
						{
							if (start < pos)
							{
								sb.Append(pch, start, pos - start);
							}
							int cnt = 1;
							pos++;
							while (pos < pch.Length && pch[pos] == 'y')
							{
								cnt++;
								pos++;
							}
							AddSection(fmts, sb, needTime, needDate, new YearElement(Info, SectionType, null, null, cnt > 2, true));
							needTime = false;
							needDate = false;
							start = pos;
						}
						else
						{
							// Pending fill text is closed off as a number section before the raw
							// date or time text starts again.
							if (needDate)
							{
								if (start < pos)
								{
									sb.Append(pch, start, pos - start);
								}
								AddNumberSection(fmts, sb);
								needDate = false;
								start = pos;
							}
							// Other y's stay in the raw text for the NumericFormatter.
							needTime = true;
							pos++;
						}
					}
					break;
				}
				case 'H':
				case 'h':
				case 'm':
				case 's': // Time pattern.
				{
					if (needDate)
					{
						if (start < pos)
						{
							sb.Append(pch, start, pos - start);
						}
						AddNumberSection(fmts, sb);
						needDate = false;
						start = pos;
					}
					needTime = true;
					pos++;
					break;
				}
				case 'd': // Week day pattern.
				{
					// Three d's give a short day name and four or more a full one; d and dd stay
					// raw.
					if (pos + 2 < len && pch[pos + 1] == 'd' && pch[pos + 2] == 'd')
					{
						if (start < pos)
						{
							sb.Append(pch, start, pos - start);
						}
						pos += 3;
						DateFormatBase fmt;
						if (pos < len && pch[pos] == 'd')
						{
							fmt = new DayElement(Info, SectionType, null, null, true);
							pos++;
							while (pos < len && pch[pos] == 'd')
							{
								pos++;
							}
						}
						else
						{
							fmt = new DayElement(Info, SectionType, null, null, false);
						}
						AddSection(fmts, sb, needTime, needDate, fmt);
						SetFlag(RecordFlag.DayName);
						needTime = false;
						needDate = false;
						start = pos;
					}
					else
					{
						if (needDate)
						{
							if (start < pos)
							{
								sb.Append(pch, start, pos - start);
							}
							AddNumberSection(fmts, sb);
							needDate = false;
							start = pos;
						}
						needTime = true;
						pos++;
					}
					break;
				}
				case 'B':
				case 'b':
				{
					// Buddhist year pattern.
					if (start < pos)
					{
						sb.Append(pch, start, pos - start);
					}
					int first = pos;
					pos++;
					// (c | 32) == 'b' matches both B and b.
					while (pos < len && (pch[pos] | 32) == 'b')
					{
						pos++;
					}
					// A run of more than two b's selects the 'B' form, otherwise 'b'.
					AddSection(fmts, sb, needTime, needDate, new BuddhistYearElement(Info, SectionType, (string)null, (string)null, (pos - first) > 2 ? 'B' : 'b'));
					SetFlag(RecordFlag.BuddhistEra);
					needTime = false;
					needDate = false;
					start = pos;
					break;
				}
				case 'E':
				case 'e':
				{
					bool fullEra;
					bool setDateTimeEra;
					if (start < pos)
					{
						sb.Append(pch, start, pos - start);
					}
					pos++;
					// Two or more e's request the full era form; a single e requests the short
					// one.
					if (pos < len && (pch[pos] | 32) == 'e')
					{
						pos++;
						fullEra = true;
						if (pos < len && (pch[pos] | 32) == 'e')
						{
							do
							{
								pos++;
								if (pos == len)
								{
									break;
								}
							}while((pch[pos] | 32) == 'e');
						}
					}
					else
					{
						fullEra = false;
					}
					if (needDateTimeEra)
					{
						setDateTimeEra = false;
					}
					else
					{
						int lang = Info.GetLanguageId();
						if (lang == 0)
						{
							lang = Info.GetSettings().GetCulture().LCID;
						}
						// For language id 0x11 or 0x411 the era settings are left as they are; for
						// any other language, or outside an era context, setDateTimeEra is turned
						// on and the full form is forced.
						if (lang == 0x11 || lang == 0x411)
						{
							setDateTimeEra = false;
						}
						else
						{
							setDateTimeEra = true;
							fullEra = true;
						}
					}
					AddSection(fmts, sb, needTime, needDate, new YearElement(Info, SectionType, null, null, fullEra, setDateTimeEra));
					needTime = false;
					needDate = false;
					start = pos;
					break;
				}
				case 'G':
				case 'g': // Era pattern
				{
					if (start < pos)
					{
						sb.Append(pch, start, pos - start);
					}
					needDateTimeEra = true;
					// The count stops at 3; any further g's are consumed without raising it.
					int counter = 1;
					pos++;
					if (pos < len && (pch[pos] | 32) == 'g')
					{
						counter++;
						pos++;
						if (pos < len && (pch[pos] | 32) == 'g')
						{
							counter++;
							pos++;
							if (pos < len && (pch[pos] | 32) == 'g')
							{
								do
								{
									pos++;
								}while(pos != len && (pch[pos] | 32) == 'g');
							}
						}
					}
					AddSection(fmts, sb, needTime, needDate, new EraFormatter(Info, SectionType, counter, null, null));
					needTime = false;
					needDate = false;
					start = pos;
					break;
				}
				case 'M': // Month pattern.
				{
					int first = pos;
					pos++;
					while (pos < len && pch[pos] == 'M')
					{
						pos++;
					}
					// The run length picks the form: 1–2 stays raw, 3 is a short month name, 4 a
					// long one, 5 an initial. Six or more match no case and remain in the pending
					// text.
					switch (pos - first)
					{
						case 1:
						case 2: // Month number patterns
						{
							if (needDate)
							{
								if (start < first)
								{
									sb.Append(pch, start, first - start);
								}
								AddNumberSection(fmts, sb);
								needDate = false;
								start = pos;
							}
							needTime = true;
							break;
						}
						case 3:
						case 4: // Or month name
						{
							needTime = true;
							if (needDate)
							{
								if (start < first)
								{
									sb.Append(pch, start, first - start);
								}
								AddNumberSection(fmts, sb);
								needDate = false;
								start = pos;
								// After fill text, the localized month pattern goes straight into
								// sb as the first raw text of the next part.
								sb.Append((pos - first == 3) ? GetShortMonthPattern(SectionType) : GetLongMonthPattern(SectionType));
							}
							else
							{
								string str, s;
								if (pos - first == 3)
								{
									s = StringTable.Get(-301416211);
									str = GetShortMonthPattern(SectionType);
								}
								else
								{
									s = StringTable.Get(-301416208);
									str = GetLongMonthPattern(SectionType);
								}
								// A replacement of a different length is appended to sb; one of
								// the same length but different text overwrites pch in place so
								// the scan carries it forward; matching text is left alone.
								if (str.Length != s.Length)
								{
									if (start < first)
									{
										sb.Append(pch, start, first - start);
									}
									sb.Append(str);
									start = pos;
								}
								else if (str != s)
								{
									// Note that below code modify format pattern directly
									// that will replace the original values.
									for (int cnt = str.Length - 1; cnt > -1; cnt--)
									{
										pch[first + cnt] = str[cnt];
									}
								}
							}
							break;
						}
						case 5:
						{
							if (start < first)
							{
								sb.Append(pch, start, first - start);
							}
							AddSection(fmts, sb, needTime, needDate, new MonthInitialFormatter(Info, SectionType, null, null));
							needTime = false;
							needDate = false;
							start = pos;
							break;
						}
					}
					break;
				}
				case '*':
				case '_':
				{
					// Pending raw text is closed off as a string entry before fill handling
					// starts.
					if (needTime)
					{
						if (start < pos)
						{
							sb.Append(pch, start, pos - start);
						}
						start = pos;
						fmts.Add(sb.ToString());
						sb.Length = 0;
						needTime = false;
					}
					needDate = true;
					// Skips the marker and the character after it. start is left at or before the
					// marker, so both characters stay in the text of the coming number section.
					pos = pos + 2;
					break;
				}
				case '.':
				{
					// Parsing milliseconds.
					if (pos > 0 && pch[pos - 1] == 's' && pos + 1 < pch.Length && pch[pos + 1] == '0')
					{
						if (start < pos)
						{
							sb.Append(pch, start, pos - start);
						}
						// Go to the end of the milliseconds pattern.
						pos = pos + 2;
						int first = pos;
						while (pos < len && pch[pos] == '0')
						{
							pos++;
						}
						// first becomes the digit count: for "ss.000" the loop passes two more
						// zeros after the first, giving 3.
						first = pos - first + 1;
						AddSection(fmts, sb, needTime, needDate, new FractionalSecondsFormatter(Info, SectionType, null, null, first));
						needTime = false;
						needDate = false;
						start = pos;
						if (first == 1)
						{
							// Math.Min keeps the finest rounding when several fractions appear.
							record = Math.Min(50, record);
						}
						else if (first == 2)
						{
							record = Math.Min(5, record);
						}
						else
						{
							record = 0;
						}
					}
					else
					{
						// period sign is just a character.
						pos++;
					}
					break;
				}
				case 'A':
				case 'a':
				{
					DateFormatBase fmt;
					if (pos + 2 < len)
					{
						switch (pch[pos + 1])
						{
							case 'A':
							case 'a':
							{
								// aaa gives a short day name and aaaa or more a full one, just as
								// with d.
								if (pos + 2 < len && (pch[pos + 2] | 32) == 'a')
								{
									if (start < pos)
									{
										sb.Append(pch, start, pos - start);
									}
									pos += 3;
									if (pos < len && (pch[pos] | 32) == 'a')
									{
										fmt = new DayElement(Info, SectionType, null, null, true);
										pos++;
										while (pos < len && (pch[pos] | 32) == 'a')
										{
											pos++;
										}
									}
									else
									{
										fmt = new DayElement(Info, SectionType, null, null, false);
									}
									AddSection(fmts, sb, needTime, needDate, fmt);
									SetFlag(RecordFlag.DayName);
									needTime = false;
									needDate = false;
									start = pos;
									continue;
								}
								break;
							}
							case 'M':
							case 'm':
							{
								if (pch[pos + 2] == '/' && (pos + 4) < pch.Length)
								{
									if (pch[pos + 3] == 'p' || pch[pos + 3] == 'P')
									{
										if (pch[pos + 4] == 'm' || pch[pos + 4] == 'M')
										{
											if (start < pos)
											{
												sb.Append(pch, start, pos - start);
											}
											DateTimeFormatInfo dif;
											AmPmDateFormatPart hourMask;
											// A non-zero language id takes the AM/PM strings from
											// that culture; otherwise the two-letter texts around
											// the slash in the pattern are used.
											if (Info.GetLanguageId() != 0)
											{
												dif = CustomImplementationFactory.Current.CreateCultureInfo(Info.GetLanguageId()).DateTimeFormat;
												hourMask = new AmPmDateFormatPart(Info, SectionType, null, null, dif.AMDesignator, dif.PMDesignator);
											}
											else
											{
												hourMask = new AmPmDateFormatPart(Info, SectionType, null, null, new string(pch, pos, 2), new string(pch, pos + 3, 2));
											}
											AddSection(fmts, sb, needTime, needDate, hourMask);
											needTime = false;
											needDate = false;
											SetFlag(RecordFlag.AmPm);
											// Skip handled pattern.
											pos += 5;
											start = pos;
											continue;
										}
									}
								}
								break;
							}
							case '/':
							{
								// The one-letter A/P form takes single characters from the pattern
								// unless a language id supplies culture designators.
								if (pch[pos + 2] == 'p' || pch[pos + 2] == 'P')
								{
									if (start < pos)
									{
										sb.Append(pch, start, pos - start);
									}
									AmPmDateFormatPart hourMask;
									if (Info.GetLanguageId() != 0)
									{
										DateTimeFormatInfo dif = CustomImplementationFactory.Current.CreateCultureInfo(Info.GetLanguageId()).DateTimeFormat;
										hourMask = new AmPmDateFormatPart(Info, SectionType, null, null, dif.AMDesignator, dif.PMDesignator);
									}
									else
									{
										hourMask = new AmPmDateFormatPart(Info, SectionType, null, null, new string(pch, pos, 1), new string(pch, pos + 2, 1));
									}
									AddSection(fmts, sb, needTime, needDate, hourMask);
									needTime = false;
									needDate = false;
									SetFlag(RecordFlag.AmPm);
									// Skip handled pattern.
									pos += 3;
									start = pos;
									continue;
								}
								break;
							}
						}
					}
					// A negative result encodes the resume position as -1 - pos and also moves
					// start there; for example -6 means continue at 5.
					pos = ParseToken(pch, pos, len, start, sb);
					if (pos < 0)
					{
						pos = -1 - pos;
						start = pos;
					}
					break;
				}
				case '上':
				{
					// Matches the two-character AM marker, a slash and the two-character PM marker
					// from WorkbookConstants; otherwise the character is copied as a literal on
					// its own.
					if (pos + 4 < len && pch[pos + 1] == WorkbookConstants.AmMarkers[1] && pch[pos + 2] == '/' && pch[pos + 3] == WorkbookConstants.PmMarkers[0] && pch[pos + 4] == WorkbookConstants.PmMarkers[1])
					{
						if (start < pos)
						{
							sb.Append(pch, start, pos - start);
						}
						AddSection(fmts, sb, needTime, needDate, new AmPmDateFormatPart(Info, SectionType, null, null, new string(pch, pos, 2), new string(pch, pos + 3, 2)));
						needTime = false;
						needDate = false;
						SetFlag(RecordFlag.AmPm);
						// Skip handled pattern.
						pos += 5;
						start = pos;
					}
					else
					{
						if (start < pos)
						{
							sb.Append(pch, start, pos - start);
						}
						sb.Append(pch[pos]);
						pos++;
						start = pos;
					}
					break;
				}
				default:
				{
					pos = ParseToken(pch, pos, len, start, sb);
					if (pos < 0)
					{
						pos = -1 - pos;
						start = pos;
					}
					break;
				}
			}
		}
		if (start < pos)
		{
			sb.Append(pch, start, pos - start);
		}
		// Leftovers: raw text becomes a string entry, fill text a number section, and plain
		// literal text a suffix of the last formatter with quotes stripped. If there is no
		// formatter, the literal text becomes the only entry.
		if (needTime)
		{
			fmts.Add(sb.ToString());
		}
		else if (needDate)
		{
			AddNumberSection(fmts, sb);
			needDate = false;
		}
		else if (sb.Length > 0)
		{
			if (fmts.Count > 0)
			{
				((DateFormatBase)fmts[fmts.Count - 1]).AppendSuffix(StripQuotes(sb));
			}
			else
			{
				// Pure string literal as format.
				fmts.Add(sb.ToString());
			}
		}
		if (fmts.Count > 0)
		{
			NumericFormatter holder = null;
			FormatEntry[] temp = new FormatEntry[fmts.Count];
			entries = temp;
			for (int i = 0; i < temp.Length; i++)
			{
				if (fmts[i] is string)
				{
					string ci2 = (string)fmts[i];
					// A lone h or H becomes a dedicated hour token instead of a NumericFormatter.
					if (ci2.Length == 1 && (ci2[0] | 32) == 'h')
					{
						timeBased = true;
						DateTimeFormatToken cnt1 = new DateTimeFormatToken(this, (string)null, (string)null, RecordFlag.Hour, false);
						temp[i] = cnt1;
					}
					else
					{
						char[] message2 = ci2.ToCharArray();
						// With an AM/PM part present, every H becomes h; without one, every h
						// becomes H.
						if (HasFlag(RecordFlag.AmPm))
						{
							if (CharSkipper.ReplaceAll(message2, 0, message2.Length, 'H', 'h'))
							{
								ci2 = new string(message2);
							}
						}
						else
						{
							if (CharSkipper.ReplaceAll(message2, 0, message2.Length, 'h', 'H'))
							{
								ci2 = new string(message2);
							}
						}
						NumericFormatter current;
						// The first raw piece builds a NumericFormatter from Info; later pieces
						// are derived from that first one.
						if (holder == null)
						{
							current = new NumericFormatter(Info, ci2, SectionType);
							holder = current;
						}
						else
						{
							current = holder.Derive(ci2, SectionType);
						}
						timeBased = true;
						if (Info.IsSimplified())
						{
							temp[i] = current.Compact();
						}
						else
						{
							temp[i] = current;
						}
					}
				}
				else
				{
					temp[i] = (FormatEntry)fmts[i];
					if (!timeBased)
					{
						// Besides raw text pieces, a DateTime entry that reports IsTimeBased also
						// marks the section as time-based.
						if (temp[i].Kind == FormatFlags.DateTime && ((CellRecord)temp[i]).IsTimeBased)
						{
							timeBased = ((CellRecord)temp[i]).IsTimeBased;
						}
					}
				}
			}
		}
		else
		{
			entries = null;
		}
		hasElapsed = hasSkipping;
		hasTime = timeBased;
		roundMilliseconds = record;
		if (record > 0)
		{
			maxDate = (new DateTime(DateTime.MaxValue.Ticks)).AddMilliseconds(-record);
		}
		else
		{
			maxDate = DateTime.MaxValue;
		}
	}
	/// <summary>
	/// Wraps entries that are already built, with no rounding and with the section marked as
	/// time-based.
	/// </summary>
	internal DateFormatSection(FormatContext2 rec, FormatEntry[] fmts, int type) : base(rec)
	{
		SectionType = type;
		entries = fmts;
		hasElapsed = false;
		hasTime = true;
		roundMilliseconds = 0;
		maxDate = DateTime.MaxValue;
	}
	internal FormatEntry Simplify()
	{
		// A single entry stands in for the whole section; otherwise the section itself is
		// returned.
		if (entries.Length == 1)
		{
			return entries[0];
		}
		else
		{
			return this;
		}
	}
	internal override ConvertedValue Format(FormatContext context, DateTime dt, double db, bool bGreg, FormatFlags holder)
	{
		// Rounding applies only when bGreg is set, the rounding amount is non-zero and the section
		// is time-based. With 500 ms, 10:00:00.600 becomes 10:00:01.100 before formatting, and the
		// serial value is recomputed from the adjusted date.
		if (bGreg && roundMilliseconds != 0 && IsTimeBased)
		{
			// Dates past maxDate return the overflow text, since the addition would go beyond
			// DateTime.MaxValue.
			if (dt.CompareTo(maxDate) > 0)
			{
				return ConvertedValue.CreateOverflow(FormatFlags.DateTime, Info.GetOverflowText(), context.GetCulture());
			}
			dt = dt.AddMilliseconds(roundMilliseconds);
			db = this.ToSerial(dt);
		}
		ConvertedValue ed = null;
		for (int i = 0; i < entries.Length; i++)
		{
			ConvertedValue temp;
			if (entries[i].Kind == FormatFlags.Number)
			{
				// Number sections get the value 0, not the date.
				temp = ((NumberFormatSection)entries[i]).FormatValue(context, TypeCode.Double, 0d, holder);
			}
			else
			{
				// Passing false for bGreg stops a nested entry of this type from rounding the
				// already rounded time again.
				temp = ((CellRecord)entries[i]).Format(context, dt, db, false, holder);
			}
			if (ed == null)
			{
				ed = temp;
			}
			else
			{
				ed = ed.Concat(temp, holder);
			}
		}
		return ed;
	}
	/// <summary>
	/// Raw pending text takes priority and becomes a string entry; otherwise fill text becomes a
	/// number section; otherwise any literal text becomes the formatter's prefix. The formatter is
	/// then always added last.
	/// </summary>
	private void AddSection(ArrayList c, StringBuilder o, bool v, bool x, DateFormatBase @as)
	{
		if (v)
		{
			c.Add(o.ToString());
			o.Length = 0;
		}
		else if (x)
		{
			AddNumberSection(c, o);
		}
		else if (o.Length > 0)
		{
			// Pure string literal as format.
			@as.SetPrefix(StripQuotes(o));
		}
		c.Add(@as);
	}
	private void AddNumberSection(ArrayList c, StringBuilder o)
	{
		NumberFormatSection fmt = new NumberFormatSection(Info, o.ToString());
		o.Length = 0;
		c.Add(fmt);
	}
	/// <summary>
	/// Removes double quotes around quoted runs and removes each backslash; the character after a
	/// backslash is skipped, so it stays literal. For the text "at "\- the result is at -. The
	/// buffer is cleared afterwards.
	/// </summary>
	private string StripQuotes(StringBuilder c)
	{
		for (int i = 0; i < c.Length; i++)
		{
			switch (c[i])
			{
				case '\"':
				{
					c.Remove(i, 1);
					for (; i < c.Length; i++)
					{
						if (c[i] == '\"')
						{
							c.Remove(i, 1);
							i--;
							break;
						}
					}
					break;
				}
				case '\\':
				{
					c.Remove(i, 1);
					break;
				}
			}
		}
		string str = c.ToString();
		c.Length = 0;
		return str;
	}
	public override bool IsElapsed
	{
		get { return hasElapsed; }
	}
	public override bool IsTimeBased
	{
		get { return hasTime; }
	}
	public override FormatFlags Kind
	{
		get { return FormatFlags.DateTime; }
	}
	public override bool IsSupported(ChartFormat f)
	{
		// Language ids 0xF800 and 0xF400 are never supported; otherwise every entry must be
		// supported.
		if (Info.GetLanguageId() == 0xF800 || Info.GetLanguageId() == 0xF400)
		{
			return false;
		}
		for (int i = 0; i < entries.Length; i++)
		{
			if (!entries[i].IsSupported(f))
			{
				return false;
			}
		}
		return true;
	}
}
