/*
 * Captures a culture's number separators and its short date and time conventions so that
 * formatting code can read them as plain properties. The culture constructor scans
 * ShortDatePattern and ShortTimePattern. It records the order of year, month and day, the run of
 * each date and time letter, the separators, and whether AM/PM is used. It also builds a rewritten
 * pattern in which single-quoted literals use double quotes and repeated date separators become
 * '/'. The copy constructor keeps all date and time results and swaps only the decimal and group
 * separators, recomputing whether each differs from the culture. Every field is readonly, so an
 * instance never changes after construction.
 */
using System.Globalization;
using System.Text;

namespace Aspose.Cells.Format
{
	/// <summary>
	/// Locale constants for locale number format.
	/// </summary>
	class LocaleNumberFormatConstants
	{
		private readonly CultureInfo _cultureInfo;
		private readonly char _decimal, _group;
		/// <summary>
		/// True when _decimal is not the culture's own decimal separator, whether it was passed in
		/// as custom or differs after a copy.
		/// </summary>
		private readonly bool _isCustomDecimal;
		private readonly bool _isCustomGroup;
		/// <summary>
		/// Relative order of year, month and day in the short date pattern; it stays mdy unless the
		/// scan proves another order.
		/// </summary>
		private readonly YMDOrder _ymdOrder;
		/// <summary>
		/// Date separator taken from the pattern. In _shortDatePattern its occurrences are
		/// rewritten to '/'.
		/// </summary>
		private readonly char _ymdSeparator;
		private readonly char _timeSeparator;
		/// <summary>
		/// The year pattern is always "yy" or "yyyy". The month pattern keeps the culture's own run
		/// of M letters, with at most five letters. The day pattern is "d" or "dd".
		/// </summary>
		private readonly string _yearPattern;
		private readonly string _monthPattern;
		private readonly string _dayPattern;
		private readonly string _hourPattern;
		private readonly string _minutePattern;
		private readonly string _secondPattern;
		private readonly string _shortDatePattern;
		private readonly string _shortTimePattern;
		/// <summary>
		/// True only for '.' as decimal, ',' as group and '/' as date separator.
		/// </summary>
		private readonly bool _standardSeparators;
		private readonly bool _hasAmPm;

		/// <summary>
		/// Builds a copy of src with new number separators; all date and time data is shared
		/// unchanged.
		/// </summary>
		internal LocaleNumberFormatConstants(LocaleNumberFormatConstants src, char decimalSep, char groupSep)
		{
			_cultureInfo = src._cultureInfo;
			_ymdOrder = src._ymdOrder;
			_ymdSeparator = src._ymdSeparator;
			_timeSeparator = src._timeSeparator;
			_yearPattern = src._yearPattern;
			_monthPattern = src._monthPattern;
			_dayPattern = src._dayPattern;
			_hourPattern = src._hourPattern;
			_minutePattern = src._minutePattern;
			_secondPattern = src._secondPattern;
			_shortDatePattern = src._shortDatePattern;
			_shortTimePattern = src._shortTimePattern;
			_hasAmPm = src._hasAmPm;
			// If src was already custom, repeating its separator keeps the flag. Any other value
			// counts as custom only if it differs from the culture. For example, a culture with
			// ',' whose src is custom '.' gets a false flag when the new separator is ','.
			if (src._isCustomDecimal)
			{
				if (decimalSep == src._decimal)
				{
					_isCustomDecimal = true;
				}
				else
				{
					_isCustomDecimal = decimalSep != GetRegionDecimalSeparator(_cultureInfo);
				}
			}
			else
			{
				// A non-custom src holds the region separator, so comparing against it is the same
				// as comparing against the culture.
				_isCustomDecimal = decimalSep != src._decimal;
			}
			if (src._isCustomGroup)
			{
				if (groupSep == src._group)
				{
					_isCustomGroup = true;
				}
				else
				{
					_isCustomGroup = groupSep != GetRegionGroupSeparator(_cultureInfo);
				}
			}
			else
			{
				_isCustomGroup = groupSep != src._group;
			}
			_decimal = decimalSep;
			_group = groupSep;
			// Recomputed because the new number separators can change the result, while the date
			// separator is inherited.
			_standardSeparators = _decimal == '.' && _group == ',' && _ymdSeparator == '/';
		}

		/// <summary>
		/// Uses the culture's own separators and marks neither of them as custom.
		/// </summary>
		internal LocaleNumberFormatConstants(CultureInfo cultureInfo)
			: this(cultureInfo, GetRegionDecimalSeparator(cultureInfo),
				   GetRegionGroupSeparator(cultureInfo), false, false)
		{
		}

		internal LocaleNumberFormatConstants(
			CultureInfo cultureInfo, char decimalSep, char groupSep,
			bool isCustomDecimalSep, bool isCustomGroupSep)
		{
			_cultureInfo = cultureInfo;
			_isCustomDecimal = isCustomDecimalSep;
			_isCustomGroup = isCustomGroupSep;
			_decimal = decimalSep;
			_group = groupSep;

			YMDOrder o = YMDOrder.mdy;
			string year = null;
			string month = null;
			string day = null;
			// The scan tracks several pieces of state. prevLetter and curLength describe the
			// current run of one date letter. inQuote marks a double-quoted literal. fullMode
			// marks a single-quoted literal. sb and uncopied hold a rebuilt copy once escaping
			// forces the text to grow. hasqoutes records that chars was edited in place.
			string dateFormat = cultureInfo.DateTimeFormat.ShortDatePattern;
			StringBuilder sb = null;
			char[] chars = dateFormat.ToCharArray();
			char prevLetter = 'X';
			// Encodes the separator state. 0 means none seen yet, which works because a separator
			// always follows a letter run and so never sits at index 0. A positive value is the
			// index of the first separator. -1 means two different separators were seen. Values
			// below -1 encode, as -index-1, a first separator confirmed by a matching second one.
			int sepChar = 0;
			int curLength = 0;
			bool inQuote = false;
			bool fullMode = false;
			int uncopied = 0;
			bool hasqoutes = false;
			int i;
			for (i = 0; i < chars.Length; i++)
			{
				switch (chars[i])
				{
					// Single quotes become double quotes in place, and each one toggles fullMode.
					// Inside a double-quoted literal they are left alone.
					case '\'': // Quotation mark
						if (inQuote) continue; // don't replace quote in other quote

						chars[i] = '"';
						hasqoutes = true;
						if (fullMode)
						{
							fullMode = false;
							continue;
						}
						else
						{
							fullMode = true;
						}
						break;
					// A double quote inside a single-quoted literal cannot stay as it is, so the
					// text is copied into sb and the quote is appended as an escaped \" between
					// closing and reopening quotes. When the previous character is the opening
					// quote, that quote is swapped for a backslash instead. Outside fullMode a
					// double quote only toggles inQuote.
					case '"': // quote with object
						if (fullMode)
						{
							if (uncopied > 0)
							{
								if (i > uncopied)
								{
									sb.Append(chars, uncopied, i - uncopied);
									if (chars[i - 1] == '"')
									{
										sb[sb.Length - 1] = '\\';
										sb.Append('"');
									}
									else
									{
										sb.Append("\"\\\"\"");
									}
								}
								else
								{
									sb.Append("\"\\\"\"");
								}
							}
							else
							{
								// Allocates the rebuilt copy the first time it is needed and
								// copies everything before the quote into it. From then on,
								// uncopied marks where copying must resume.
								sb = new StringBuilder(chars.Length + 3);
								sb.Append(chars, 0, i);
								sb.Append("\"\\\"\"");
							}
							uncopied = i + 1;
						}
						else
						{
							if (inQuote)
							{
								inQuote = false;
								continue;
							}

							inQuote = true;
						}
						break;
					// A y that follows another y extends the run. A y that starts a new run first
					// closes out a pending M or d run. A pending run is not closed again once its
					// component is set.
					case 'y':
						if ((inQuote | fullMode)) continue;

						if (curLength > 0)
						{
							if (prevLetter == 'y') // current series of letter y
							{
								++curLength;
								continue;
							}

							if (prevLetter == 'M')
							{
								if (month == null)
								{
									// Runs of six or more M letters are cut to four. For example,
									// MMMMMM becomes MMMM.
									if (curLength > 5)
										curLength = 4;

									month = new string(chars, i - curLength, curLength);
								}
							}
							else if (prevLetter == 'd')
							{
								if (day == null)
								{
									day = curLength == 1 ? "d" : "dd";
								}
							}
						}

						curLength = 1;
						prevLetter = 'y';
						// The order is decided when the year run starts, from the components that
						// are already known. Month alone gives myd and day alone gives dym. If
						// both are known, the order set earlier stands.
						if (month != null)
						{
							if (day == null) o = YMDOrder.myd;
						}
						else if (day != null)
						{
							o = YMDOrder.dym;
						}
						continue;
					case 'M':
						if ((inQuote | fullMode)) continue;

						if (curLength > 0)
						{
							if (prevLetter == 'M') // current series of letter M
							{
								++curLength;
								continue;
							}

							if (prevLetter == 'y')
							{
								if (year == null)
								{
									year = curLength < 3 ? "yy" : "yyyy";
								}
							}
							else if (prevLetter == 'd')
							{
								if (day == null)
								{
									day = curLength == 1 ? "d" : "dd";
								}
							}
						}

						curLength = 1;
						prevLetter = 'M';
						// Year known without day gives ymd. Day known without year gives dmy. For
						// "dd/MM/yyyy", the M run starts after the day is known, so the order
						// becomes dmy, and the later y changes nothing.
						if (year != null)
						{
							if (day == null) o = YMDOrder.ymd;
						}
						else if (day != null)
						{
							o = YMDOrder.dmy;
						}
						continue;
					case 'd':
						if ((inQuote | fullMode)) continue;

						if (curLength > 0)
						{
							if (prevLetter == 'd') // current series of letter d
							{
								++curLength;
								continue;
							}

							if (prevLetter == 'M')
							{
								if (month == null)
								{
									if (curLength > 5)
										curLength = 4;

									month = new string(chars, i - curLength, curLength);
								}
							}
							else if (prevLetter == 'y')
							{
								if (year == null)
								{
									year = curLength < 3 ? "yy" : "yyyy";
								}
							}
						}

						curLength = 1;
						prevLetter = 'd';
						// Month known without year gives mdy. Year known without month gives ydm.
						if (month != null)
						{
							if (year == null) o = YMDOrder.mdy;
						}
						else if (year != null)
						{
							o = YMDOrder.ydm;
						}
						continue;
					// Any other character outside quotes ends the pending letter run, and below it
					// is treated as a possible separator.
					default:
						if ((inQuote | fullMode)) continue;
						break;
				}

				if (curLength > 0)
				{
					if (prevLetter == 'y')
					{
						if (year == null)
						{
							year = curLength < 3 ? "yy" : "yyyy";

							// This break leaves the for loop. Once all three parts are known, the
							// rest of the pattern is not scanned for separators, and its text is
							// not copied into sb.
							if (month != null && day != null)
								break;
						}
					}
					else if (prevLetter == 'M')
					{
						if (month == null)
						{
							if (curLength > 5)
								curLength = 4;

							month = new string(chars, i - curLength, curLength);

							if (year != null && day != null)
								break;
						}
					}
					else if (prevLetter == 'd')
					{
						if (day == null)
						{
							day = curLength == 1 ? "d" : "dd";

							if (year != null && month != null)
								break;
						}
					}

					if (!fullMode)
					{
						if (!inQuote)
						{
							// Only a character right after a letter run is tracked as a separator,
							// so literals and quoted text are ignored. Once mixed separators give
							// -1, tracking stops.
							if (sepChar != -1)
							{
								if (uncopied > 0)
								{
									if (uncopied > i)
									{
										sb.Append(chars, uncopied, i - uncopied);
										uncopied = i + 1;
									}
									if (sepChar == 0)
									{
										sepChar = sb.Length;
										sb.Append(chars[i]);
									}
									else if (sepChar > 0)
									{
										if (sb[sepChar] != chars[i])
										{
											sepChar = -1;
											sb.Append(chars[i]);
										}
										else
										{
											// A second separator matching the first is written as
											// '/' in sb, and the first one's position is saved as
											// negative.
											sb.Append('/');
											sepChar = -sepChar - 1;
										}
									}
									else
									{
										if (sb[-sepChar - 1] == chars[i])
										{
											sb.Append('/');
										}
										else
										{
											sb.Append(chars[i]);
										}
									}
								}
								else
								{
									// This is the in-place path. For "dd.MM.yyyy", the first '.'
									// at index 2 sets sepChar to 2. The '.' at index 5 matches, so
									// it becomes '/' and sepChar becomes -3. After the loop, index
									// 2 becomes '/' too, which gives the pattern "dd/MM/yyyy" and
									// the separator '.'.
									if (sepChar == 0)
									{
										sepChar = i;
									}
									else if (sepChar > 0)
									{
										if (chars[sepChar] != chars[i])
										{
											sepChar = -1;
										}
										else
										{
											if (chars[sepChar] != '/')
											{
												chars[i] = '/';
												hasqoutes = true;
											}
											sepChar = -sepChar - 1;
										}
									}
									else if (chars[-sepChar - 1] == chars[i])
									{
										if (chars[i] != '/')
										{
											chars[i] = '/';
											hasqoutes = true;
										}
									}
								}
							}
						}
					}

					curLength = 0;
				}
			}
			// Perform at the end of the string
			if (curLength > 0)
			{
				if (prevLetter == 'M')
				{
					if (curLength > 5)
						curLength = 4;

					month = new string(chars, i - curLength, curLength);
				}
				else if (prevLetter == 'd')
				{
					day = curLength == 1 ? "d" : "dd";
				}
				else if (prevLetter == 'y')
				{
					year = curLength < 3 ? "yy" : "yyyy";
				}
			}
			// Missing parts get defaults. The order is adjusted because dym and myd were only
			// chosen while the month or day was absent.
			if (month == null)
			{
				month = "M";
				if (o == YMDOrder.dym) o = YMDOrder.mdy;
			}
			if (day == null)
			{
				day = "d";
				if (o == YMDOrder.myd) o = YMDOrder.dmy;
			}
			if (year == null) year = "yyyy";

			_ymdOrder = o;
			_yearPattern = year;
			_monthPattern = month;
			_dayPattern = day;
			if (uncopied > 0)
			{
				if (chars.Length > uncopied) sb.Append(chars, uncopied, chars.Length - uncopied);
				// A confirmed or single separator is recorded, and the first one in the pattern is
				// set to '/'. With no separator, or mixed ones, the culture's DateSeparator is
				// used instead.
				if (sepChar > 0)
				{
					_ymdSeparator = sb[sepChar];
					if (_ymdSeparator != '/') sb[sepChar] = '/';
				}
				else if (sepChar < -1)
				{
					_ymdSeparator = sb[-sepChar - 1];
					if (_ymdSeparator != '/') sb[-sepChar - 1] = '/';
				}
				else
				{
					_ymdSeparator = GetSeparator(cultureInfo.DateTimeFormat.DateSeparator, '/');
				}
				_shortDatePattern = sb.ToString();
			}
			else
			{
				if (sepChar > 0)
				{
					_ymdSeparator = chars[sepChar];
					if (_ymdSeparator != '/')
					{
						chars[sepChar] = '/';
						hasqoutes = true;
					}
				}
				else if (sepChar < -1)
				{
					_ymdSeparator = chars[-sepChar - 1];
					if (_ymdSeparator != '/')
					{
						chars[-sepChar - 1] = '/';
						hasqoutes = true;
					}
				}
				else
				{
					_ymdSeparator = GetSeparator(cultureInfo.DateTimeFormat.DateSeparator, '/');
				}
				// The original string is reused when nothing in chars was changed.
				_shortDatePattern = hasqoutes ? new string(chars) : dateFormat;
			}
			_standardSeparators = _decimal == '.' && _group == ',' && _ymdSeparator == '/';

			string hour = null;
			string minute = null;
			string second = null;
			// The same scanning approach is reused for the time pattern, with all scan state
			// reset.
			dateFormat = cultureInfo.DateTimeFormat.ShortTimePattern;
			chars = dateFormat.ToCharArray();
			prevLetter = 'X';
			sepChar = 0;
			curLength = 0;
			inQuote = false;
			fullMode = false;
			uncopied = 0;
			hasqoutes = false;
			sb = null;

			// Set by any 't' outside quotes. It decides HasAmPm and the default hour case.
			bool containtsAMPM = false;
			for (i = 0; i < chars.Length; i++)
			{
				switch (chars[i])
				{
					case '\'': // Quotation mark
						if (inQuote) continue; // don't replace quote in other quote

						chars[i] = '"';
						hasqoutes = true;
						if (fullMode)
						{
							fullMode = false;
							continue;
						}
						else
						{
							fullMode = true;
						}
						break;
					case '"': // quote with object
						if (fullMode)
						{
							if (uncopied > 0)
							{
								if (i > uncopied)
								{
									sb.Append(chars, uncopied, i - uncopied);
									if (chars[i - 1] == '"')
									{
										sb[sb.Length - 1] = '\\';
										sb.Append('"');
									}
									else
									{
										sb.Append("\"\\\"\"");
									}
								}
								else
								{
									sb.Append("\"\\\"\"");
								}
							}
							else
							{
								sb = new StringBuilder(chars.Length + 3);
								sb.Append(chars, 0, i);
								sb.Append("\"\\\"\"");
							}
							uncopied = i + 1;
						}
						else
						{
							if (inQuote)
							{
								inQuote = false;
								continue;
							}

							inQuote = true;
						}
						break;
					case 'H':
					case 'h':
						if ((inQuote | fullMode)) continue;

						if (curLength > 0)
						{
							// H and h join into one run, and prevLetter keeps the case of the
							// first letter, so "Hh" counts as a two-letter H run.
							if (prevLetter == 'H' || prevLetter == 'h') // current series of letter H
							{
								++curLength;
								continue;
							}

							if (prevLetter == 'm')
							{
								if (minute == null)
								{
									minute = curLength == 1 ? "m" : "mm";
								}
							}
							else if (prevLetter == 's')
							{
								if (second == null)
								{
									second = curLength == 1 ? "s" : "ss";
								}
							}
						}

						curLength = 1;
						prevLetter = chars[i];
						continue;
					case 'm':
						if ((inQuote | fullMode)) continue;

						if (curLength > 0)
						{
							if (prevLetter == 'm') // current series of letter m
							{
								++curLength;
								continue;
							}

							if (prevLetter == 'H')
							{
								if (hour == null)
								{
									hour = curLength == 1 ? "H" : "HH";
								}
							}
							else if (prevLetter == 'h')
							{
								if (hour == null)
								{
									hour = curLength == 1 ? "h" : "hh";
								}
							}
							else if (prevLetter == 's')
							{
								if (second == null)
								{
									second = curLength == 1 ? "s" : "ss";
								}
							}
						}

						curLength = 1;
						prevLetter = 'm';
						continue;
					case 's':
						if ((inQuote | fullMode)) continue;

						if (curLength > 0)
						{
							if (prevLetter == 's') // current series of letter s
							{
								++curLength;
								continue;
							}

							if (prevLetter == 'H')
							{
								if (hour == null)
								{
									hour = curLength == 1 ? "H" : "HH";
								}
							}
							else if (prevLetter == 'h')
							{
								if (hour == null)
								{
									hour = curLength == 1 ? "h" : "hh";
								}
							}
							else if (prevLetter == 'm')
							{
								if (minute == null)
								{
									minute = curLength == 1 ? "m" : "mm";
								}
							}
						}

						curLength = 1;
						prevLetter = 's';
						continue;
					// Falls through to the shared code so that 't' closes the pending run, but it
					// is excluded from separator tracking below.
					case 't':
						if ((inQuote | fullMode)) continue;

						containtsAMPM = true;
						break;
					default:
						if ((inQuote | fullMode)) continue;
						break;
				}

				if (curLength > 0)
				{
					if (prevLetter == 'H')
					{
						if (hour == null)
						{
							hour = curLength == 1 ? "H" : "HH";
						}
					}
					else if (prevLetter == 'h')
					{
						if (hour == null)
						{
							hour = curLength == 1 ? "h" : "hh";
						}
					}
					else if (prevLetter == 'm')
					{
						if (minute == null)
						{
							minute = curLength == 1 ? "m" : "mm";
						}
					}
					else if (prevLetter == 's')
					{
						if (second == null)
						{
							second = curLength == 1 ? "s" : "ss";
						}
					}

					if (!fullMode)
					{
						// Time separators follow the same sepChar encoding as dates, but the first
						// separator is never rewritten to '/' afterwards.
						if (!inQuote && sepChar != -1 && chars[i] != 't')
						{
							if (uncopied > 0)
							{
								if (uncopied > i)
								{
									sb.Append(chars, uncopied, i - uncopied);
									uncopied = i + 1;
								}
								if (sepChar == 0)
								{
									sepChar = sb.Length;
									sb.Append(chars[i]);
								}
								else if (sepChar > 0)
								{
									if (sb[sepChar] != chars[i])
									{
										sepChar = -1;
										sb.Append(chars[i]);
									}
									else
									{
										sb.Append('/');
										sepChar = -sepChar - 1;
									}
								}
								else
								{
									if (sb[-sepChar - 1] == chars[i])
									{
										sb.Append('/');
									}
									else
									{
										sb.Append(chars[i]);
									}
								}
							}
							else
							{
								if (sepChar == 0)
								{
									sepChar = i;
								}
								else if (sepChar > 0)
								{
									if (chars[sepChar] != chars[i])
									{
										sepChar = -1;
									}
									else
									{
										if (chars[sepChar] != '/')
										{
											chars[i] = '/';
											hasqoutes = true;
										}
										sepChar = -sepChar - 1;
									}
								}
								else if (chars[-sepChar - 1] == chars[i])
								{
									if (chars[i] != '/')
									{
										chars[i] = '/';
										hasqoutes = true;
									}
								}
							}
						}
					}

					curLength = 0;
				}
			}
			// Perform at the end of the string
			if (curLength > 0)
			{
				if (prevLetter == 'H')
				{
					if (hour == null)
					{
						hour = curLength == 1 ? "H" : "HH";
					}
				}
				else if (prevLetter == 'h')
				{
					if (hour == null)
					{
						hour = curLength == 1 ? "h" : "hh";
					}
				}
				else if (prevLetter == 'm')
				{
					if (minute == null)
					{
						minute = curLength == 1 ? "m" : "mm";
					}
				}
				else if (prevLetter == 's')
				{
					if (second == null)
					{
						second = curLength == 1 ? "s" : "ss";
					}
				}
			}
			// With AM/PM the default hour is the 12-hour "h", otherwise the 24-hour "H". Minute
			// and second default to two digits.
			if (hour == null) hour = containtsAMPM ? "h" : "H";
			if (minute == null) minute = "mm";
			if (second == null) second = "ss";

			_hasAmPm = containtsAMPM;
			_hourPattern = hour;
			_minutePattern = minute;
			_secondPattern = second;
			// The separator is read from sb or chars using the same encoding. With no separator,
			// or mixed ones, the culture's TimeSeparator is used, or ':' if it is empty.
			if (uncopied > 0)
			{
				if (chars.Length > uncopied) sb.Append(chars, uncopied, chars.Length - uncopied);
				if (sepChar > 0)
				{
					_timeSeparator = sb[sepChar];
				}
				else if (sepChar < -1)
				{
					_timeSeparator = sb[-sepChar - 1];
				}
				else
				{
					_timeSeparator = GetSeparator(cultureInfo.DateTimeFormat.TimeSeparator, ':');
				}
				_shortTimePattern = sb.ToString();
			}
			else
			{
				if (sepChar > 0)
				{
					_timeSeparator = chars[sepChar];
				}
				else if (sepChar < -1)
				{
					_timeSeparator = chars[-sepChar - 1];
				}
				else
				{
					_timeSeparator = GetSeparator(cultureInfo.DateTimeFormat.TimeSeparator, ':');
				}
				_shortTimePattern = hasqoutes ? new string(chars) : dateFormat;
			}
		}

		/// <summary>
		/// Only the first character of the culture's decimal separator is kept, and '.' is used if
		/// it is empty.
		/// </summary>
		internal static char GetRegionDecimalSeparator(System.Globalization.CultureInfo cultureInfo)
		{
			return GetSeparator(cultureInfo.NumberFormat.NumberDecimalSeparator, '.');
		}

		internal static char GetRegionGroupSeparator(System.Globalization.CultureInfo cultureInfo)
		{
			return GetSeparator(cultureInfo.NumberFormat.NumberGroupSeparator, ',');
		}

		/// <summary>
		/// Returns the first character of sep, or charDefault when sep is null or empty. For
		/// example, "," gives ','.
		/// </summary>
		private static char GetSeparator(string sep, char charDefault)
		{
			if (string.IsNullOrEmpty(sep)) return charDefault;
			return sep[0];
		}

		internal CultureInfo CultureInfo
		{
			get { return _cultureInfo; }
		}

		public bool IsCustomDecimalSeparator
		{
			get { return _isCustomDecimal; }
		}

		public bool IsCustomGroupSeparator
		{
			get { return _isCustomGroup; }
		}

		public char NumberDecimalSeparator
		{
			get { return _decimal; }
		}

		public char NumberGroupSeparator
		{
			get { return _group; }
		}

		public YMDOrder YMDOrder
		{
			get { return _ymdOrder; }
		}

		public char YmdSeparator
		{
			get { return _ymdSeparator; }
		}

		public char TimeSeparator
		{
			get { return _timeSeparator; }
		}

		public string YearPattern
		{
			get { return _yearPattern; }
		}

		public string MonthPattern
		{
			get { return _monthPattern; }
		}

		public string DayPattern
		{
			get { return _dayPattern; }
		}

		public string ShortDatePattern
		{
			get { return _shortDatePattern; }
		}

		public string HourPattern
		{
			get { return _hourPattern; }
		}

		public string MinutePattern
		{
			get { return _minutePattern; }
		}

		public string SecondPattern
		{
			get { return _secondPattern; }
		}

		public string ShortTimePattern
		{
			get { return _shortTimePattern; }
		}

		/// <summary>
		/// Lets callers skip separator translation when the number and date separators already
		/// match '.', ',' and '/'.
		/// </summary>
		public bool IsStandardSeparators
		{
			get { return _standardSeparators; }
		}

		/// <summary>
		/// True when the short time pattern held a 't' outside quotes.
		/// </summary>
		public bool HasAmPm
		{
			get { return _hasAmPm; }
		}
	}

}
