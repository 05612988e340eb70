/*
 * Recognises a date, a time, or a date followed by a time written as text, and produces both the
 * value and a number-format string that shows it the same way. Parse reads the characters once and
 * gathers up to three numeric or keyword parts for the current group. A group closes when a space
 * follows enough parts, when a unit of the other kind appears, at an AM/PM designator, at a
 * decimal point in a time, or at the end. Closing calls ResolveDate or ResolveTime, which choose
 * which slot is which from matcher tokens, magnitudes and the culture's date order, and append
 * each part's pattern and separators to format. All state sits in fields reused by every call, and
 * any unrecognised input returns null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Text;
namespace Aspose.Cells
{
	/// <summary>
	/// Both entry points reset format and result and then share Parse, so an instance handles one
	/// string at a time, and each call overwrites the result and format of the one before.
	/// </summary>
	internal sealed class SecondStyleParser : ICustomParser
	{
		/// <summary>
		/// Supplies the culture's date order and its date, decimal and group separators, which are
		/// used both for scanning and for building the format.
		/// </summary>
		private readonly FormatSettings formatSettings;

		/// <summary>
		/// Recognises unit suffixes, keywords, month names and AM/PM designators. It is taken from
		/// the options when they supply one, otherwise a DefaultTokenMatcher is built from the same
		/// options and settings.
		/// </summary>
		private readonly ConnectionHandler tokenMatcher;

		/// <summary>
		/// Supplies the token handler and, in ResolveDate, the lock flag that forces three-part
		/// dates into the culture's date order.
		/// </summary>
		private readonly SessionOptions2 options;

		/// <summary>
		/// Consulted only in two-part dates whose second slot is the month, where it makes the
		/// first slot the day whatever the culture's order is.
		/// </summary>
		private readonly bool isUsEnglish;

		/// <summary>
		/// Number of filled slots (0 to 3) in the group being scanned. It is reset to 0 each time a
		/// date or time group closes, so slot indexes are always relative to the current group.
		/// </summary>
		private int partCount;

		/// <summary>
		/// Set from the last month name consumed. It makes AppendMonth choose the MonthLetter
		/// pattern, and it lets a two-part date with a month name take a day where a year was
		/// refused.
		/// </summary>
		private bool hasSuffix;

		/// <summary>
		/// Characters being parsed. Slot starts and ends index into this array, and AppendLiteral
		/// copies separator text from it.
		/// </summary>
		private char[] text;

		private readonly ParsedStyle result = new ParsedStyle();

		/// <summary>
		/// Number-format text built while parts resolve, in the order they appear in the input, and
		/// passed to the result at the end.
		/// </summary>
		private readonly StringBuilder format = new StringBuilder(50);

		/// <summary>
		/// Receives the matched AM or PM text, which is copied unchanged into format.
		/// </summary>
		private readonly StringBuilder designatorText = new StringBuilder(10);

		/// <summary>
		/// Numeric value of each of up to three parts in the current group. For a month name this
		/// is the number the matcher decodes, which is later checked to lie in 1 to 12.
		/// </summary>
		private readonly int[] values = new int[3];

		/// <summary>
		/// Start index in text of each slot. Together with ends it gives the written length, which
		/// decides padding, year width and some validity checks.
		/// </summary>
		private readonly int[] starts = new int[3];

		/// <summary>
		/// End index (exclusive) in text of each slot; the text between one slot's end and the next
		/// slot's start is copied as a separator.
		/// </summary>
		private readonly int[] ends = new int[3];

		/// <summary>
		/// Format text supplied by a keyword token for a slot. When set, it replaces the generated
		/// pattern and no separator is appended after that slot.
		/// </summary>
		private readonly string[] partFormats = new string[3];

		/// <summary>
		/// year through second hold the slot index (0 to 2) of that unit while scanning, with -1
		/// meaning unassigned. ResolveDate and ResolveTime overwrite them with the actual values. A
		/// failed resolve is signalled by month or minute becoming -1.
		/// </summary>
		private int year = -1;

		private int month = -1;

		private int day = -1;

		private int hour = -1;

		private int minute = -1;

		private int second = -1;

		/// <summary>
		/// Filled only from digits after a decimal point in a time, already scaled to milliseconds;
		/// -1 when there is no fraction.
		/// </summary>
		private int millisecond = -1;

		internal SecondStyleParser(SessionOptions2 options, FormatSettings settings)
		{
			this.options = options;
			this.formatSettings = settings;
			// LCID 1033 is English (United States).
			this.isUsEnglish = settings.GetCulture().LCID == 1033;
			ConnectionHandler handler;
			// A handler supplied in the options takes precedence; otherwise a DefaultTokenMatcher
			// built from the same options and settings is used.
			if (options.GetHandler() == null)
			{
				handler = new DefaultTokenMatcher(options, settings);
			}
			else
			{
				handler = options.GetHandler();
			}
			this.tokenMatcher = handler;
		}

		public object ParseObject(string stringValue)
		{
			// Format and result are cleared before the emptiness check, so a null return never
			// leaves the previous call's format behind.
			this.format.Length = 0;
			this.result.Reset();
			// Null, empty, or a leading space rejects at once.
			if (string.IsNullOrEmpty(stringValue) || stringValue[0] == ' ')
			{
				return null;
			}
			// Copied to an array so that Parse and AppendLiteral can index it the same way as a
			// span passed in.
			this.text = stringValue.ToCharArray();
			return this.Parse(0, this.text.Length);
		}

		public object ParseSpan(char[] chars, int start, int end)
		{
			this.format.Length = 0;
			this.result.Reset();
			// Only chars[start] is tested for a leading space; end is exclusive, and the whole
			// array must be at least one character long.
			if (chars == null || chars.Length < 1 || chars[start] == ' ')
			{
				return null;
			}
			// The array itself is stored rather than copied, and Parse reads only from start up to
			// end.
			this.text = chars;
			return this.Parse(start, end);
		}

		/// <summary>
		/// Walks the characters, grouping digits and matcher tokens into slots, and closes the date
		/// group and then the time group as their boundaries appear. It then checks the AM/PM
		/// designator and builds the value. It returns null as soon as any rule fails, otherwise
		/// the result's value (or a plain serial number for 29 Feb 1900).
		/// </summary>
		private object Parse(int start, int end)
		{
			this.ResetParts();
			this.tokenMatcher.ResetDateSeen();
			// The value type stays DateTime unless the 29 Feb 1900 branch switches it to numeric.
			this.result.valueType = CellValueType.IsDateTime;
			char[] chars = this.text;
			// Every unit starts unassigned; these fields must be reset here because resolving a
			// group replaces slot indexes with values.
			this.hasSuffix = false;
			this.year = -1;
			this.month = -1;
			this.day = -1;
			this.hour = -1;
			this.minute = -1;
			this.second = -1;
			this.millisecond = -1;
			int pos = start;
			int number = 0;
			int tokenLength = 0;
			// segmentStart marks where the current run of digits or text began, and literalStart
			// marks where separator text of the current group began.
			int segmentStart = 0;
			int literalStart = 0;
			// inTime tells whether the open group is a time. hasLiteral records unmatched text
			// inside the group. dateDone and timeDone record closed groups. designator is 0 for
			// none, 1 for AM and 2 for PM.
			bool inTime = false;
			bool hasLiteral = false;
			bool dateDone = false;
			bool timeDone = false;
			byte designator = 0;
			// Each pass either consumes one digit, closes a digit run into a slot, or consumes a
			// space run, a keyword, a designator, a decimal fraction or one literal character.
			while (pos < end)
			{
				char ch = chars[pos];
				if (ch >= '0' && ch <= '9')
				{
					// A digit is rejected when both groups are closed or three slots are filled.
					// From the second slot on, it is rejected when it would be the third digit in
					// a time or after an earlier year slot, or the fifth digit otherwise. It is
					// also rejected when a comma reserved the current slot for a month.
					if (dateDone && timeDone || this.partCount > 2 || (this.partCount > 0 && pos - segmentStart > ((inTime || (this.year > -1 && this.year < this.partCount)) ? 1 : 3)) || (!dateDone && this.month == this.partCount))
					{
						return null;
					}
					// Subtracting 48 turns the character '0' through '9' into 0 through 9.
					number = number * 10 + (ch - 48);
					if (inTime)
					{
						// From the second time part on, values above 60 are rejected, so 61 fails
						// while 60 is kept for the carry handled at the end.
						if (this.partCount > 0 && number > 60)
						{
							return null;
						}
					}
					else if (number > 9999)
					{
						return null;
					}
					pos++;
				}
				else
				{
					// A non-digit ends the digit run. If digits were collected, the next steps
					// decide what kind of part they form before the character itself is handled.
					if (segmentStart < pos)
					{
						if (!dateDone || !timeDone)
						{
							// The matcher is first asked whether a unit suffix directly follows
							// the digits. Its token gives the unit flag and, through calo, the
							// position just past the suffix.
							PivotState token = this.tokenMatcher.MatchCjkDateUnit(chars, pos, number);
							bool isDatePart = true;
							if (token != null)
							{
								if ((token.calj & (RecordFlag.Hour | RecordFlag.Minute | RecordFlag.Second)) != 0)
								{
									isDatePart = false;
								}
							}
							else
							{
								// When only a generic date suffix follows, the unit is guessed
								// from the number. With 2024 it is Year, but 123 (three digits
								// over 100) rejects. With 45 it is Year. A value of 13 to 31 is
								// Year only when an earlier slot already holds the year, which
								// leads the switch below to return null. Values up to 12 stay
								// untyped unless both year and day sit in earlier slots.
								if (!dateDone)
								{
									tokenLength = this.tokenMatcher.Skip(chars, pos);
									if (tokenLength > 0)
									{
										token = new PivotState();
										token.calo = pos + tokenLength;
										if (number > 100)
										{
											if (pos - segmentStart < 4)
											{
												return null;
											}
											token.calj = RecordFlag.Year;
										}
										else if (number > 31)
										{
											token.calj = RecordFlag.Year;
										}
										else if (number > 12)
										{
											if (this.year > -1 && this.year < this.partCount)
											{
												token.calj = RecordFlag.Year;
											}
											else
											{
												token.calj = RecordFlag.None;
											}
										}
										else if (this.year > -1 && this.year < this.partCount && this.day > -1 && this.day < this.partCount)
										{
											token.calj = RecordFlag.Year;
										}
										else
										{
											token.calj = RecordFlag.None;
										}
									}
								}
								if (token == null && !timeDone)
								{
									// When no date suffix matched and the time group is still
									// open, a positive length from Count marks the number as a
									// time part of no specific unit.
									tokenLength = this.tokenMatcher.Count(chars, pos);
									if (tokenLength > 0)
									{
										isDatePart = false;
										token = new PivotState();
										token.calj = RecordFlag.None;
										token.calo = pos + tokenLength;
									}
								}
							}
							if (token != null)
							{
								if (isDatePart)
								{
									if (dateDone)
									{
										return null;
									}
									// A date part after a time group of at least two parts closes
									// that time group first. A lone pending time part followed by
									// a date part rejects.
									if (inTime)
									{
										if (this.partCount > 1)
										{
											if (hasLiteral)
											{
												this.MarkTimeUnresolved(literalStart, segmentStart);
											}
											else
											{
												this.ResolveTime(true);
											}
											if (this.minute < 0)
											{
												return null;
											}
											// Copies the separator text between the last time part
											// and this number into format before the slots are
											// cleared.
											this.AppendLiteral(this.ends[this.partCount - 1], segmentStart, false);
											inTime = false;
											timeDone = true;
											// Clearing the slots makes the date's first part slot
											// 0 again, and literal text for the new group starts
											// here.
											this.ResetParts();
											literalStart = segmentStart;
											hasLiteral = false;
										}
										else
										{
											return null;
										}
									}
								}
								else
								{
									if (timeDone)
									{
										return null;
									}
									// A time number of three or more digits that starts with 0,
									// such as 012, is rejected.
									if (pos - segmentStart > 2 && chars[segmentStart] == '0')
									{
										return null;
									}
									// Starting a time group closes an open date group of two or
									// more parts. A single pending part that is not yet a date
									// rejects.
									if (!inTime)
									{
										if (this.partCount > 1)
										{
											if (dateDone)
											{
												return null;
											}
											if (hasLiteral)
											{
												this.MarkDateUnresolved(literalStart, segmentStart);
											}
											else
											{
												this.ResolveDate();
											}
											if (this.month < 0)
											{
												return null;
											}
											this.AppendLiteral(this.ends[this.partCount - 1], segmentStart, false);
											dateDone = true;
											this.ResetParts();
											literalStart = segmentStart;
											hasLiteral = false;
										}
										else if (this.partCount > 0)
										{
											return null;
										}
										inTime = true;
									}
								}
								// Records which slot this unit occupies. The same unit already
								// placed at a different slot rejects; a None flag assigns nothing.
								switch (token.calj)
								{
								case RecordFlag.Month:
									if (this.month < 0)
									{
										this.month = this.partCount;
									}
									else if (this.month != this.partCount)
									{
										return null;
									}
									break;
								case RecordFlag.Day:
									if (this.day < 0)
									{
										this.day = this.partCount;
									}
									else if (this.day != this.partCount)
									{
										return null;
									}
									break;
								case RecordFlag.Year:
								case RecordFlag.EraYear:
									if (this.year < 0)
									{
										this.year = this.partCount;
									}
									else if (this.year != this.partCount)
									{
										return null;
									}
									break;
								case RecordFlag.Hour:
									if (this.hour < 0)
									{
										this.hour = this.partCount;
									}
									else if (this.hour != this.partCount)
									{
										return null;
									}
									break;
								case RecordFlag.Minute:
									if (this.minute < 0)
									{
										this.minute = this.partCount;
									}
									else if (this.minute != this.partCount)
									{
										return null;
									}
									break;
								case RecordFlag.Second:
									if (this.second < 0)
									{
										this.second = this.partCount;
									}
									else if (this.second != this.partCount)
									{
										return null;
									}
									break;
								}
								// Stores the number and jumps past the suffix, so the suffix text
								// never becomes literal text.
								this.values[this.partCount] = number;
								this.starts[this.partCount] = segmentStart;
								this.ends[this.partCount] = pos;
								this.partCount++;
								pos = token.calo;
								segmentStart = pos;
								number = 0;
								continue;
							}
						}
						// Without a suffix the digits become an untyped slot. A fourth number, or
						// any number after both groups closed, rejects.
						if (this.partCount > 2 || dateDone && timeDone)
						{
							return null;
						}
						this.values[this.partCount] = number;
						this.starts[this.partCount] = segmentStart;
						this.ends[this.partCount] = pos;
						this.partCount++;
					}
					// A run of spaces is consumed whole, and what it means depends on how many
					// slots the group already has.
					if (ch == ' ')
					{
						int spaceStart = pos;
						pos++;
						while (pos < end && chars[pos] == ' ')
						{
							pos++;
						}
						bool flushParts = false;
						switch (this.partCount)
						{
						case 0:
							// Spaces before any slot are copied to format at once.
							this.AppendLiteral(spaceStart, pos, !inTime);
							break;
						case 1:
							// One slot, then spaces directly after digits, then another digit
							// rejects; a single number cannot be followed by a space-separated
							// number.
							if (spaceStart > segmentStart && pos < end && chars[pos] >= '0' && chars[pos] <= '9')
							{
								return null;
							}
							break;
						case 2:
							// Two slots, then spaces directly after digits, then a digit closes
							// the group so that the next number starts a new one.
							if (spaceStart > segmentStart && pos < end && chars[pos] >= '0' && chars[pos] <= '9')
							{
								flushParts = true;
							}
							break;
						case 3:
							// Three slots always close the group at a space.
							flushParts = true;
							break;
						}
						if (flushParts)
						{
							// With literal text in the group, the Mark helpers set month or minute
							// to -1, so every path below ends in a null return.
							if (hasLiteral)
							{
								if (!inTime)
								{
									if (dateDone)
									{
										if (timeDone)
										{
											return null;
										}
										inTime = true;
									}
									else
									{
										// An unclosed group counts as a time only if no date unit
										// was ever assigned and no time group has closed yet.
										inTime = !timeDone && this.month < 0 && this.day < 0 && this.year < 0;
										this.MarkDateUnresolved(literalStart, pos);
										if (this.month < 0)
										{
											if (!inTime)
											{
												return null;
											}
										}
										else
										{
											dateDone = true;
											inTime = false;
										}
									}
								}
								if (inTime)
								{
									this.MarkTimeUnresolved(literalStart, pos);
									if (this.minute < 0)
									{
										return null;
									}
									inTime = false;
									timeDone = true;
								}
							}
							else if (inTime)
							{
								// Without literal text, the open group resolves by position: a
								// time as hour first, otherwise as a date.
								this.ResolveTime(true);
								if (this.minute < 0)
								{
									return null;
								}
								inTime = false;
								timeDone = true;
							}
							else
							{
								this.ResolveDate();
								if (this.month < 0)
								{
									return null;
								}
								dateDone = true;
							}
							// Copies the separator between the last slot and the next number, then
							// starts a fresh group at the current position.
							this.AppendLiteral(this.ends[this.partCount - 1], pos, false);
							this.ResetParts();
							literalStart = pos;
							hasLiteral = false;
						}
						segmentStart = pos;
						number = 0;
					}
					else
					{
						if (!dateDone || !timeDone)
						{
							// The matcher can recognise a keyword at this position, such as a unit
							// word; its token carries the unit, the slot start (calm), the value
							// (calk), a ready format (call) and the end (calo).
							PivotState keyword = this.tokenMatcher.Token(chars, pos);
							if (keyword != null)
							{
								switch (keyword.calj)
								{
								case RecordFlag.Year:
								case RecordFlag.Month:
								case RecordFlag.Day:
								case RecordFlag.EraYear:
									// A date keyword cannot follow a closed date. Inside a time of
									// at least two parts it closes the time; after a single time
									// part it rejects.
									if (dateDone)
									{
										return null;
									}
									if (inTime)
									{
										if (this.partCount > 1)
										{
											if (hasLiteral)
											{
												this.MarkTimeUnresolved(literalStart, pos);
											}
											else
											{
												this.ResolveTime(true);
											}
											if (this.minute < 0)
											{
												return null;
											}
											this.AppendLiteral(this.ends[this.partCount - 1], keyword.calo, false);
											inTime = false;
											timeDone = true;
											this.ResetParts();
											literalStart = pos;
											hasLiteral = false;
										}
										else
										{
											return null;
										}
									}
									// Each date unit may be assigned only once per group, and
									// never beyond the third slot.
									if (keyword.calj == RecordFlag.Month)
									{
										if (this.month > -1 || this.partCount > 2)
										{
											return null;
										}
										this.month = this.partCount;
									}
									else if (keyword.calj == RecordFlag.Day)
									{
										if (this.day > -1 || this.partCount > 2)
										{
											return null;
										}
										this.day = this.partCount;
									}
									else
									{
										if (this.year > -1 || this.partCount > 2)
										{
											return null;
										}
										this.year = this.partCount;
									}
									break;
								case RecordFlag.Hour:
								case RecordFlag.Minute:
								case RecordFlag.Second:
									// A time keyword cannot follow a closed time. It closes an
									// open date of at least two parts; with one pending part it
									// rejects; with none, the text before it is copied to format.
									if (timeDone)
									{
										return null;
									}
									if (!inTime)
									{
										if (this.partCount > 1)
										{
											if (hasLiteral)
											{
												this.MarkDateUnresolved(literalStart, pos);
											}
											else
											{
												this.ResolveDate();
											}
											if (this.month < 0)
											{
												return null;
											}
											this.AppendLiteral(this.ends[this.partCount - 1], keyword.calo, false);
											dateDone = true;
											this.ResetParts();
											literalStart = pos;
											hasLiteral = false;
										}
										else
										{
											if (this.partCount > 0)
											{
												return null;
											}
											this.AppendLiteral(pos, keyword.calo, false);
										}
										inTime = true;
									}
									// Each time unit may be assigned only once per group, and
									// never beyond the third slot.
									if (keyword.calj == RecordFlag.Hour)
									{
										if (this.hour > -1 || this.partCount > 2)
										{
											return null;
										}
										this.hour = this.partCount;
									}
									else if (keyword.calj == RecordFlag.Minute)
									{
										if (this.minute > -1 || this.partCount > 2)
										{
											return null;
										}
										this.minute = this.partCount;
									}
									else
									{
										if (this.second > -1 || this.partCount > 2)
										{
											return null;
										}
										this.second = this.partCount;
									}
									break;
								default:
									// Keywords of any other kind are stepped over without filling
									// a slot.
									pos = keyword.calo;
									continue;
								}
								// A keyword slot takes its start, value and format from the token;
								// because partFormats is set, its pattern is copied as given when
								// the group resolves.
								this.starts[this.partCount] = keyword.calm;
								this.values[this.partCount] = keyword.calk;
								this.partFormats[this.partCount] = keyword.call;
								this.partCount++;
								pos = keyword.calo;
								segmentStart = pos;
								number = 0;
								continue;
							}
						}
						// Only the first AM or PM designator is recognised; any later one is
						// handled as ordinary text.
						if (designator == 0)
						{
							this.designatorText.Length = 0;
							tokenLength = this.tokenMatcher.MatchAmDesignator(chars, pos, this.designatorText);
							if (tokenLength > 0)
							{
								// AM is tried before PM, and designatorText receives whichever
								// text matched.
								designator = 1;
							}
							else
							{
								tokenLength = this.tokenMatcher.MatchPmDesignator(chars, pos, this.designatorText);
								if (tokenLength > 0)
								{
									designator = 2;
								}
							}
							if (tokenLength > 0)
							{
								// With two or more slots pending, the designator closes the group,
								// using the same rules as a space flush; with exactly one slot it
								// rejects.
								if (this.partCount > 1)
								{
									if (hasLiteral)
									{
										if (!dateDone && !inTime)
										{
											inTime = !timeDone && this.month < 0 && this.day < 0 && this.year < 0;
											this.MarkDateUnresolved(literalStart, pos);
											if (this.month < 0)
											{
												if (!inTime)
												{
													return null;
												}
											}
											else
											{
												dateDone = true;
												inTime = false;
											}
										}
										if (inTime)
										{
											this.MarkTimeUnresolved(literalStart, pos);
											if (this.minute < 0)
											{
												return null;
											}
											inTime = false;
											timeDone = true;
										}
									}
									else if (inTime)
									{
										this.ResolveTime(true);
										if (this.minute < 0)
										{
											return null;
										}
										inTime = false;
										timeDone = true;
									}
									else
									{
										this.ResolveDate();
										if (this.month < 0)
										{
											return null;
										}
										dateDone = true;
									}
									this.AppendLiteral(this.ends[this.partCount - 1], pos, false);
									this.ResetParts();
									// Literal text of the next group starts after the designator,
									// so the designator itself is never copied twice.
									literalStart = pos + tokenLength;
									hasLiteral = false;
								}
								else if (this.partCount > 0)
								{
									return null;
								}
								// The matched text goes into format unchanged and the result is
								// flagged as using AM/PM; the hour is adjusted only after
								// scanning.
								this.format.Append(this.designatorText.ToString());
								this.result.AddFlag(RecordFlag.AmPm);
								pos += tokenLength;
								segmentStart = pos;
								number = 0;
								continue;
							}
						}
						if (inTime)
						{
							// A decimal point (either '.' or the culture's decimal separator) in a
							// time ends the time group and starts a fraction of a second.
							if (ch == '.' || ch == this.formatSettings.GetDecimalSeparator())
							{
								// It needs at least two slots, digits directly before it, and a
								// last value of at most 60.
								if (this.partCount < 2 || pos == segmentStart || number > 60)
								{
									return null;
								}
								if (hasLiteral)
								{
									this.MarkTimeUnresolved(literalStart, pos);
								}
								else
								{
									// Passing false makes two untyped slots read as minutes and
									// seconds rather than hours and minutes.
									this.ResolveTime(false);
								}
								if (this.minute < 0)
								{
									return null;
								}
								inTime = false;
								timeDone = true;
								// A '.' is always written to the format, whichever separator
								// appeared in the text.
								this.format.Append('.');
								this.ResetParts();
								pos++;
								segmentStart = pos;
								number = 0;
								// Up to four fraction digits are kept; once the value reaches
								// 1000, further digits are read past but ignored.
								if (pos < end && chars[pos] >= '0' && chars[pos] <= '9')
								{
									number = chars[pos] - 48;
									pos++;
									while (pos < end)
									{
										ch = chars[pos];
										if (ch < '0' || ch > '9')
										{
											break;
										}
										if (number < 1000)
										{
											number = number * 10 + (ch - 48);
										}
										pos++;
									}
									// The fraction is scaled to milliseconds by its length. For
									// example, .5 becomes 500, .25 becomes 250 and .125 stays 125,
									// while .1235 rounds to (1235 + 5) / 10 = 124.
									switch (pos - segmentStart)
									{
									case 1:
										number *= 100;
										this.format.Append('0');
										break;
									case 2:
										number *= 10;
										this.format.Append(StringTable.xjd(-301416388));
										break;
									case 3:
										this.format.Append(StringTable.xjd(-301416405));
										break;
									default:
										number = (number + 5) / 10;
										this.format.Append(StringTable.xjd(-301416405));
										break;
									}
									this.millisecond = number;
									number = 0;
									segmentStart = pos;
								}
								literalStart = pos;
								hasLiteral = false;
							}
							else
							{
								// Any other character in a time group that the matcher did not
								// take counts as literal text.
								hasLiteral = true;
								pos++;
								segmentStart = pos;
								number = 0;
							}
						}
						else
						{
							// Unmatched text after a closed date, outside a time, rejects.
							if (dateDone)
							{
								return null;
							}
							// A comma (or the culture's group separator) is accepted only in two
							// shapes: after two slots where one is a month written with at least
							// three characters, or after a single slot.
							if (ch == ',' || ch == this.formatSettings.GetGroupSeparator())
							{
								if (this.partCount == 2)
								{
									if (this.month < 0 || this.month >= this.partCount || this.ends[this.month] - this.starts[this.month] < 3)
									{
										return null;
									}
									// Of the two slots the other becomes the day: a month at slot
									// 0 gives day 1, and a month at 1 gives day 0.
									this.day = 1 - this.month;
								}
								else if (this.partCount == 1)
								{
									// After a single slot with no month, that slot becomes the day
									// and the next slot is reserved for the month.
									if (this.month < 0)
									{
										this.day = 0;
										this.month = 1;
									}
									else if (this.month != 0)
									{
										return null;
									}
								}
								else
								{
									return null;
								}
								// Setting starts for the next slot lets the loop check the gap
								// from the last slot up to the comma; every gap may contain only
								// spaces.
								this.starts[this.partCount] = pos;
								for (int j = 0; j < this.partCount; j++)
								{
									for (int k = this.ends[j]; k < this.starts[j + 1]; k++)
									{
										if (chars[k] != ' ')
										{
											return null;
										}
									}
								}
								// The day before the comma must lie between 1 and 31.
								if (this.day > -1 && this.day < this.partCount && (this.values[this.day] < 1 || this.values[this.day] > 31))
								{
									return null;
								}
								pos++;
								segmentStart = pos;
								number = 0;
							}
							else
							{
								// When the current slot may still be a month, the matcher tries to
								// read a month name here.
								if (this.partCount < 3 && (this.month < 0 || this.month == this.partCount))
								{
									tokenLength = this.tokenMatcher.Consume(chars, pos);
									if (tokenLength != 0)
									{
										// The return value packs the month number, a suffix flag
										// and the length of the name; the DefaultTokenMatcher
										// helpers unpack each of them.
										this.values[this.partCount] = DefaultTokenMatcher.GetTokenType(tokenLength);
										this.starts[this.partCount] = pos;
										this.hasSuffix = DefaultTokenMatcher.HasSuffixFlag(tokenLength);
										tokenLength = DefaultTokenMatcher.GetTokenValue(tokenLength);
										pos += tokenLength;
										this.ends[this.partCount] = pos;
										// Spaces after the name are skipped. If the first
										// non-space is not a separator, the position backs up one
										// so it rests on the last space, which itself counts as a
										// separator.
										if (pos < end && chars[pos] == ' ')
										{
											while (true)
											{
												pos++;
												if (pos < end)
												{
													if (chars[pos] == ' ')
													{
														continue;
													}
													if (!this.IsDateSeparator(chars[pos]))
													{
														pos--;
													}
												}
												break;
											}
										}
										// A name accepted at the end of the text, before a
										// separator, or directly before a digit takes the current
										// slot as the month. A separator other than a space is
										// consumed.
										if (pos == end)
										{
											this.month = this.partCount;
											this.partCount++;
											segmentStart = pos;
											number = 0;
											break;
										}
										if (pos < end)
										{
											if (this.IsDateSeparator(chars[pos]))
											{
												this.month = this.partCount;
												this.partCount++;
												if (chars[pos] != ' ')
												{
													pos++;
												}
												segmentStart = pos;
												number = 0;
												continue;
											}
											if (chars[pos] >= '0' && chars[pos] <= '9')
											{
												this.month = this.partCount;
												this.partCount++;
												segmentStart = pos;
												number = 0;
												continue;
											}
										}
										// Any other follow-up undoes the match so that the name is
										// read as literal text instead.
										pos -= tokenLength;
									}
									// A slot reserved for the month that did not receive a name
									// rejects.
									if (this.month == this.partCount)
									{
										return null;
									}
								}
								if (hasLiteral)
								{
									// Literal text may run at most 20 characters past the last
									// slot's end (or the start of the text).
									if (pos - ((this.partCount > 0) ? this.ends[this.partCount - 1] : start) > 20)
									{
										return null;
									}
								}
								else
								{
									hasLiteral = true;
								}
								pos++;
								segmentStart = pos;
								number = 0;
							}
						}
					}
				}
			}
			if (this.partCount > 0)
			{
				// Slots left over after both groups closed reject.
				if (dateDone && timeDone)
				{
					return null;
				}
				// Digits still pending at the end become the last slot.
				if (pos > segmentStart)
				{
					this.values[this.partCount] = number;
					this.starts[this.partCount] = segmentStart;
					this.ends[this.partCount] = pos;
					this.partCount++;
				}
				// A group with fewer than two slots, such as a lone number, rejects.
				if (this.partCount < 2)
				{
					return null;
				}
				if (hasLiteral)
				{
					if (!dateDone && !inTime)
					{
						// The final group is chosen by the same rules as a flush. With literal
						// text, both paths end in a null return.
						inTime = !timeDone && this.month < 0 && this.day < 0 && this.year < 0;
						this.MarkDateUnresolved(literalStart, pos);
						if (this.month < 0)
						{
							if (!inTime)
							{
								return null;
							}
						}
						else
						{
							dateDone = true;
							inTime = false;
						}
					}
					if (inTime)
					{
						this.MarkTimeUnresolved(literalStart, pos);
						if (this.minute < 0)
						{
							return null;
						}
						inTime = false;
						timeDone = true;
					}
				}
				else if (inTime)
				{
					this.ResolveTime(true);
					if (this.minute < 0)
					{
						return null;
					}
					inTime = false;
					timeDone = true;
				}
				else
				{
					if (dateDone)
					{
						return null;
					}
					// A date with no year that ends in a comma or group separator after its last
					// slot rejects.
					if (this.year < 0)
					{
						for (int l = this.ends[this.partCount - 1]; l < pos; l++)
						{
							if (chars[l] == ',' || chars[l] == this.formatSettings.GetGroupSeparator())
							{
								return null;
							}
						}
					}
					this.ResolveDate();
					if (this.month < 0)
					{
						return null;
					}
					dateDone = true;
				}
				// Trailing text after the last slot is copied into format.
				this.AppendLiteral(this.ends[this.partCount - 1], pos, false);
			}
			else if (pos > segmentStart)
			{
				// Digits that never became a slot, such as a single number after a closed group,
				// reject.
				return null;
			}
			if (designator > 0)
			{
				// A designator needs both hour and minute, with the hour at most 12. For example,
				// 12 AM becomes 0, 3 PM becomes 15, and 12 PM stays 12.
				if (this.minute < 0 || this.hour < 0 || this.hour > 12)
				{
					return null;
				}
				if (designator == 1)
				{
					if (this.hour == 12)
					{
						this.hour = 0;
					}
				}
				else if (this.hour < 12)
				{
					this.hour += 12;
				}
			}
			// With no month the value is a time of day only, built as a fraction of a day through
			// OleDateConverter. For example, 6:30:15 gives 6 + 30/60 + 15/3600 = 6.50417 hours,
			// and 6.50417 / 24 = 0.27101.
			if (this.month < 0)
			{
				if (this.minute < 0)
				{
					return null;
				}
				double fraction = 0.0;
				if (this.hour > -1)
				{
					fraction = (double)this.hour;
				}
				fraction += (double)this.minute / 60.0;
				if (this.second > -1)
				{
					fraction += (double)this.second / 3600.0;
				}
				if (this.millisecond > -1)
				{
					// Milliseconds are turned into hours by dividing by 3,600,000, the number of
					// milliseconds in an hour.
					fraction += (double)this.millisecond / 3600000.0;
				}
				this.result.agke((object)OleDateConverter.FromOADateValue(fraction / 24.0, false));
			}
			else
			{
				// DateTime cannot hold 29 Feb 1900, so this date is handled on its own. An hour
				// above 23 moves the value into 1 March (hour 25 becomes 1 March at 01:00);
				// otherwise it becomes a plain number.
				if (this.year == 1900 && this.month == 2 && this.day == 29)
				{
					if (this.hour > 23)
					{
						this.month = 3;
						this.day = 1;
						this.hour -= 24;
					}
					else
					{
						// The value is returned as serial 60 plus the time as a fraction of a day,
						// so 12:00 gives 60.5; the result is typed as numeric and receives this
						// number and the format.
						this.result.valueType = CellValueType.IsNumeric;
						double serial = 60.0;
						if (this.hour > -1)
						{
							serial += (double)this.hour / 24.0;
						}
						if (this.minute > -1)
						{
							serial += (double)this.minute / 1440.0;
						}
						if (this.second > -1)
						{
							serial += (double)this.second / 86400.0;
						}
						if (this.millisecond > -1)
						{
							serial += (double)this.millisecond / 8.64E+07;
						}
						this.result.agke((object)serial);
						this.result.agke(this.format.ToString());
						return serial;
					}
				}
				// The DateTime constructor rejects hours above 23 and minutes or seconds above 59.
				// Those start at zero and are added afterwards, so they carry into the next day,
				// hour or minute. Example: 1/1/2024 25:00 becomes 2 Jan 2024 01:00.
				if (this.hour > 23 || this.minute > 59 || this.second > 59)
				{
					DateTime value = new DateTime(this.year, this.month, (this.day > -1) ? this.day : 1, 0, 0, 0);
					if (this.millisecond > -1)
					{
						value = value.AddMilliseconds((double)this.millisecond);
					}
					if (this.minute > -1)
					{
						value = value.AddMinutes((double)this.minute);
					}
					if (this.hour > -1)
					{
						value = value.AddHours((double)this.hour);
					}
					if (this.second > -1)
					{
						value = value.AddSeconds((double)this.second);
					}
					this.result.agke((object)value);
				}
				else
				{
					DateTime value2 = new DateTime(this.year, this.month, (this.day > -1) ? this.day : 1, (this.hour > -1) ? this.hour : 0, (this.minute > -1) ? this.minute : 0, (this.second > -1) ? this.second : 0);
					if (this.millisecond > -1)
					{
						value2 = value2.AddMilliseconds((double)this.millisecond);
					}
					this.result.agke((object)value2);
				}
			}
			// The format is passed last, after the value, and the result's final object is
			// returned.
			this.result.agke(this.format.ToString());
			return this.result.agkd();
		}

		/// <summary>
		/// Gives callers the shared result object, which the next parse resets and overwrites.
		/// </summary>
		internal ParsedStyle GetResultBuilder()
		{
			return this.result;
		}

		/// <summary>
		/// Clears only the count and the keyword formats; values, starts and ends are overwritten
		/// as new slots fill, and slots beyond the count are never read.
		/// </summary>
		private void ResetParts()
		{
			this.partCount = 0;
			this.partFormats[0] = null;
			this.partFormats[1] = null;
			this.partFormats[2] = null;
		}

		/// <summary>
		/// Copies text from start to end into format. Runs of ordinary characters are wrapped in
		/// double quotes, while space, comma, hyphen, period and colon stay unquoted. If format
		/// already ends with a quote, that run is reopened so adjacent literals merge. For example,
		/// " de " appends a space, "de" in quotes, then a space.
		/// </summary>
		private void AppendLiteral(int start, int end, bool dateContext)
		{
			if (start == end)
			{
				return;
			}
			bool quoted = this.format.Length > 0 && this.format[this.format.Length - 1] == '"';
			if (quoted)
			{
				this.format.Length = this.format.Length - 1;
			}
			while (start < end)
			{
				char ch = this.text[start];
				switch (ch)
				{
				case ' ':
				case ',':
				case '-':
				case '.':
				case ':':
					if (quoted)
					{
						this.format.Append('"');
						quoted = false;
					}
					break;
				case '/':
					// In a date, a '/' that differs from the culture's date separator is escaped
					// with a backslash, or kept inside an open quote.
					if (dateContext && this.text[start] != this.formatSettings.GetDateSeparator())
					{
						if (!quoted)
						{
							this.format.Append('\\');
						}
					}
					else if (quoted)
					{
						this.format.Append('"');
						quoted = false;
					}
					break;
				default:
					if (!quoted)
					{
						this.format.Append('"');
						quoted = true;
					}
					break;
				}
				this.format.Append(this.text[start]);
				start++;
			}
			if (quoted)
			{
				this.format.Append('"');
			}
		}

		/// <summary>
		/// Appends the separator text between a slot and the next one; nothing is appended after
		/// the group's last slot.
		/// </summary>
		private void AppendSeparatorAfter(int index, bool dateContext)
		{
			if (index < this.partCount - 1)
			{
				this.AppendLiteral(this.ends[index], this.starts[index + 1], dateContext);
			}
		}

		/// <summary>
		/// Decides which slots are hour, minute and second, appends their patterns through
		/// AppendTimeParts, then replaces the indexes with values. It signals failure with minute =
		/// -1.
		/// </summary>
		private void ResolveTime(bool hourFirst)
		{
			// With three slots, either no unit is known (read as hour, minute, second in order) or
			// hour, minute and second must all be known. Only a minute or second known without the
			// hour fails.
			if (this.partCount > 2)
			{
				if (this.hour < 0)
				{
					if (this.minute > -1 || this.second > -1)
					{
						this.minute = -1;
						return;
					}
					this.hour = 0;
					this.minute = 1;
					this.second = 2;
				}
				else if (this.minute < 0 || this.second < 0)
				{
					this.minute = -1;
					return;
				}
			}
			else if (this.partCount > 1)
			{
				// With two slots and no minute, no other unit may be known; they are then read as
				// hour and minute (hourFirst) or as minute and second. A known minute needs a
				// known hour or second beside it.
				if (this.minute < 0)
				{
					if (this.hour < 0)
					{
						if (this.second < 0)
						{
							if (hourFirst)
							{
								this.hour = 0;
								this.minute = 1;
							}
							else
							{
								this.minute = 0;
								this.second = 1;
							}
						}
						else
						{
							this.minute = -1;
							return;
						}
					}
					else
					{
						this.minute = -1;
						return;
					}
				}
				else if (this.hour < 0 && this.second < 0)
				{
					this.minute = -1;
					return;
				}
			}
			else
			{
				// A single slot cannot form a time.
				this.minute = -1;
				return;
			}
			this.AppendTimeParts();
			if (this.minute < 0)
			{
				return;
			}
			// After conversion one part may equal 60, and the carry happens when the value is
			// built. Two parts at 60 fail.
			int sixtyCount = 0;
			this.minute = this.values[this.minute];
			if (this.minute == 60)
			{
				sixtyCount++;
			}
			if (this.hour > -1)
			{
				this.hour = this.values[this.hour];
				if (this.hour == 60)
				{
					sixtyCount++;
				}
			}
			if (this.second > -1)
			{
				this.second = this.values[this.second];
				if (this.second == 60)
				{
					sixtyCount++;
				}
			}
			if (sixtyCount > 1)
			{
				this.minute = -1;
			}
		}

		/// <summary>
		/// Accepts only the orderings the code lists, such as hour-minute-second,
		/// minute-hour-second, or minute-second with no hour. It appends the patterns in text
		/// order, so each part's separator follows it. Any other arrangement sets minute to -1.
		/// </summary>
		private void AppendTimeParts()
		{
			if (this.hour == 0)
			{
				if (this.minute == 1)
				{
					if (this.second > -1 && this.second != 2)
					{
						this.minute = -1;
						return;
					}
					this.AppendHour();
					this.AppendMinute();
					this.AppendSecond();
					return;
				}
				else if (this.minute == 2)
				{
					if (this.second != 1)
					{
						this.minute = -1;
						return;
					}
					this.AppendHour();
					this.AppendSecond();
					this.AppendMinute();
					return;
				}
			}
			else if (this.hour == 1)
			{
				if (this.minute == 0)
				{
					if (this.second > -1 && this.second != 2)
					{
						this.minute = -1;
						return;
					}
					this.AppendMinute();
					this.AppendHour();
					this.AppendSecond();
					return;
				}
				else if (this.minute == 2)
				{
					if (this.second != 0)
					{
						this.minute = -1;
						return;
					}
					this.AppendSecond();
					this.AppendHour();
					this.AppendMinute();
					return;
				}
			}
			else
			{
				if (this.minute == 0)
				{
					if (this.second != 1)
					{
						this.minute = -1;
						return;
					}
					this.AppendMinute();
					this.AppendSecond();
					this.AppendHour();
					return;
				}
				else if (this.minute == 1)
				{
					if (this.second != 0)
					{
						this.minute = -1;
						return;
					}
					this.AppendSecond();
					this.AppendMinute();
					this.AppendHour();
					return;
				}
			}
			this.minute = -1;
		}

		/// <summary>
		/// Sets the Hour flag and appends a keyword format unchanged, or a generated pattern
		/// followed by the separator after the slot. Values above 23 and zero-padded single digits
		/// each get their own StringTable pattern; anything else gets a plain 'h'.
		/// </summary>
		private void AppendHour()
		{
			if (this.hour < 0)
			{
				return;
			}
			this.result.AddFlag(RecordFlag.Hour);
			if (this.partFormats[this.hour] != null)
			{
				this.format.Append(this.partFormats[this.hour]);
				return;
			}
			if (this.values[this.hour] > 23)
			{
				this.format.Append(StringTable.xjd(-301416415));
			}
			else if (this.values[this.hour] < 10 && this.ends[this.hour] - this.starts[this.hour] > 1)
			{
				this.format.Append(StringTable.xjd(-301416417));
			}
			else
			{
				this.format.Append('h');
			}
			this.AppendSeparatorAfter(this.hour, false);
		}

		/// <summary>
		/// Callers guarantee a minute slot, so there is no unassigned check here. A multi-digit
		/// minute gets the padded pattern when its value is below 10 or the second is a zero-padded
		/// single digit; otherwise it gets a plain 'm'.
		/// </summary>
		private void AppendMinute()
		{
			this.result.AddFlag(RecordFlag.Minute);
			if (this.partFormats[this.minute] != null)
			{
				this.format.Append(this.partFormats[this.minute]);
				return;
			}
			if (this.ends[this.minute] - this.starts[this.minute] > 1 && (this.values[this.minute] < 10 || (this.second > -1 && this.values[this.second] < 10 && this.ends[this.second] - this.starts[this.second] > 1)))
			{
				this.format.Append(StringTable.xjd(-301416426));
			}
			else
			{
				this.format.Append('m');
			}
			this.AppendSeparatorAfter(this.minute, false);
		}

		/// <summary>
		/// Does nothing when there is no second. It uses the same padding rule as AppendMinute,
		/// with the roles of minute and second swapped.
		/// </summary>
		private void AppendSecond()
		{
			if (this.second < 0)
			{
				return;
			}
			this.result.AddFlag(RecordFlag.Second);
			if (this.partFormats[this.second] != null)
			{
				this.format.Append(this.partFormats[this.second]);
				return;
			}
			if (this.ends[this.second] - this.starts[this.second] > 1 && (this.values[this.second] < 10 || (this.minute > -1 && this.values[this.minute] < 10 && this.ends[this.minute] - this.starts[this.minute] > 1)))
			{
				this.format.Append(StringTable.xjd(-301416435));
			}
			else
			{
				this.format.Append('s');
			}
			this.AppendSeparatorAfter(this.second, false);
		}

		/// <summary>
		/// Decides which of two or three slots are year, month and day, and appends their patterns
		/// in text order. It then replaces the indexes with values, defaulting the day to 1 and the
		/// year through ResolveYear. With fewer than two slots it changes nothing, and failure sets
		/// month to -1.
		/// </summary>
		private void ResolveDate()
		{
			if (this.partCount < 2)
			{
				return;
			}
			// When the options are locked, a three-slot date must follow the culture's order
			// exactly. A unit already placed elsewhere, or a value that fails validation, sets
			// month to -1.
			if (this.partCount > 2 && this.options.GetIsLocked())
			{
				switch (this.formatSettings.GetDateOrder())
				{
				case DataKind.YearDayMonth:
					if (this.year < 0)
					{
						this.year = 0;
					}
					else if (this.year != 0)
					{
						this.month = -1;
						return;
					}
					if (this.day < 0)
					{
						this.day = 1;
					}
					else if (this.day != 1)
					{
						this.month = -1;
						return;
					}
					if (this.month < 0)
					{
						this.month = 2;
					}
					else if (this.month != 2)
					{
						this.month = -1;
						return;
					}
					if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
					{
						this.month = -1;
						return;
					}
					this.AppendYear();
					this.AppendDay();
					this.AppendMonth();
					break;
				case DataKind.YearMonthDay:
					if (this.year < 0)
					{
						this.year = 0;
					}
					else if (this.year != 0)
					{
						this.month = -1;
						return;
					}
					if (this.month < 0)
					{
						this.month = 1;
					}
					else if (this.month != 1)
					{
						this.month = -1;
						return;
					}
					if (this.day < 0)
					{
						this.day = 2;
					}
					else if (this.day != 2)
					{
						this.month = -1;
						return;
					}
					if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
					{
						this.month = -1;
						return;
					}
					this.AppendYear();
					this.AppendMonth();
					this.AppendDay();
					break;
				case DataKind.MonthYearDay:
					if (this.month < 0)
					{
						this.month = 0;
					}
					else if (this.month != 0)
					{
						this.month = -1;
						return;
					}
					if (this.year < 0)
					{
						this.year = 1;
					}
					else if (this.year != 1)
					{
						this.month = -1;
						return;
					}
					if (this.day < 0)
					{
						this.day = 2;
					}
					else if (this.day != 2)
					{
						this.month = -1;
						return;
					}
					if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
					{
						this.month = -1;
						return;
					}
					this.AppendMonth();
					this.AppendYear();
					this.AppendDay();
					break;
				case DataKind.DayYearMonth:
					if (this.day < 0)
					{
						this.day = 0;
					}
					else if (this.day != 0)
					{
						this.month = -1;
						return;
					}
					if (this.year < 0)
					{
						this.year = 1;
					}
					else if (this.year != 1)
					{
						this.month = -1;
						return;
					}
					if (this.month < 0)
					{
						this.month = 2;
					}
					else if (this.month != 2)
					{
						this.month = -1;
						return;
					}
					if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
					{
						this.month = -1;
						return;
					}
					this.AppendDay();
					this.AppendYear();
					this.AppendMonth();
					break;
				case DataKind.DayMonthYear:
					if (this.day < 0)
					{
						this.day = 0;
					}
					else if (this.day != 0)
					{
						this.month = -1;
						return;
					}
					if (this.month < 0)
					{
						this.month = 1;
					}
					else if (this.month != 1)
					{
						this.month = -1;
						return;
					}
					if (this.year < 0)
					{
						this.year = 2;
					}
					else if (this.year != 2)
					{
						this.month = -1;
						return;
					}
					if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
					{
						this.month = -1;
						return;
					}
					this.AppendDay();
					this.AppendMonth();
					this.AppendYear();
					break;
				case DataKind.MonthDayYear:
					if (this.month < 0)
					{
						this.month = 0;
					}
					else if (this.month != 0)
					{
						this.month = -1;
						return;
					}
					if (this.day < 0)
					{
						this.day = 1;
					}
					else if (this.day != 1)
					{
						this.month = -1;
						return;
					}
					if (this.year < 0)
					{
						this.year = 2;
					}
					else if (this.year != 2)
					{
						this.month = -1;
						return;
					}
					if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
					{
						this.month = -1;
						return;
					}
					this.AppendMonth();
					this.AppendDay();
					this.AppendYear();
					break;
				default:
					this.month = -1;
					return;
				}
			}
			else
			{
				// Otherwise the first value above 31 is the year. When a year is known, the first
				// other value above 12 is the day.
				if (this.year < 0)
				{
					for (int i = 0; i < this.partCount; i++)
					{
						if (this.values[i] > 31)
						{
							this.year = i;
							break;
						}
					}
				}
				if (this.day < 0 && this.year > -1)
				{
					for (int j = 0; j < this.partCount; j++)
					{
						if (j != this.year && this.values[j] > 12)
						{
							this.day = j;
							break;
						}
					}
				}
				if (this.partCount == 2)
				{
					// With two slots and a known year, the other slot is the month.
					if (this.year == 0)
					{
						this.month = 1;
						if (!this.IsValidYear() || !this.IsValidMonth())
						{
							this.month = -1;
							return;
						}
						this.AppendYear();
						this.AppendMonth();
					}
					else if (this.year == 1)
					{
						this.month = 0;
						if (!this.IsValidYear() || !this.IsValidMonth())
						{
							this.month = -1;
							return;
						}
						this.AppendMonth();
						this.AppendYear();
					}
					else if (this.month == 0)
					{
						if (!this.IsValidMonth())
						{
							this.month = -1;
							return;
						}
						if (this.day > -1)
						{
							if (!this.IsValidDay())
							{
								this.month = -1;
								return;
							}
							this.AppendMonth();
							this.AppendDay();
						}
						else if (this.IsMonthBeforeDay())
						{
							this.day = 1;
							if (this.IsValidDay())
							{
								this.AppendMonth();
								this.AppendDay();
							}
							else
							{
								this.year = 1;
								if (this.IsValidYear())
								{
									this.day = -1;
									this.AppendMonth();
									this.AppendYear();
								}
								else
								{
									this.month = -1;
									return;
								}
							}
						}
						else
						{
							this.year = 1;
							if (this.IsValidYear())
							{
								this.day = -1;
								this.AppendMonth();
								this.AppendYear();
							}
							else if (this.hasSuffix || this.ends[this.month] - this.starts[this.month] > 2)
							{
								this.day = 1;
								if (this.IsValidDay())
								{
									this.year = -1;
									this.AppendMonth();
									this.AppendDay();
								}
								else
								{
									this.month = -1;
									return;
								}
							}
							else
							{
								this.month = -1;
								return;
							}
						}
					}
					else if (this.month == 1)
					{
						if (!this.IsValidMonth())
						{
							this.month = -1;
							return;
						}
						if (this.day > -1)
						{
							if (!this.IsValidDay())
							{
								this.month = -1;
								return;
							}
							this.AppendDay();
							this.AppendMonth();
						}
						else if (this.isUsEnglish || !this.IsMonthBeforeDay())
						{
							this.day = 0;
							if (this.IsValidDay())
							{
								this.AppendDay();
								this.AppendMonth();
							}
							else
							{
								this.year = 0;
								if (this.IsValidYear())
								{
									this.day = -1;
									this.AppendYear();
									this.AppendMonth();
								}
								else
								{
									this.month = -1;
									return;
								}
							}
						}
						else
						{
							this.year = 0;
							if (this.IsValidYear())
							{
								this.day = -1;
								this.AppendYear();
								this.AppendMonth();
							}
							else if (this.hasSuffix || this.ends[this.month] - this.starts[this.month] > 2)
							{
								this.day = 0;
								if (this.IsValidDay())
								{
									this.year = -1;
									this.AppendDay();
									this.AppendMonth();
								}
								else
								{
									this.month = -1;
									return;
								}
							}
							else
							{
								this.month = -1;
								return;
							}
						}
					}
					else if (this.day == 0)
					{
						this.month = 1;
						if (!this.IsValidMonth() || !this.IsValidDay())
						{
							this.month = -1;
							return;
						}
						this.AppendDay();
						this.AppendMonth();
					}
					else if (this.day == 1)
					{
						this.month = 0;
						if (!this.IsValidMonth() || !this.IsValidDay())
						{
							this.month = -1;
							return;
						}
						this.AppendMonth();
						this.AppendDay();
					}
					else
					{
						this.month = (this.IsMonthBeforeDay() ? 0 : 1);
						this.day = 1 - this.month;
						if (!this.IsValidMonth())
						{
							this.day = this.month;
							this.month = 1 - this.day;
							if (!this.IsValidMonth())
							{
								this.month = -1;
								return;
							}
						}
						if (this.IsValidDay())
						{
							if (this.month == 0)
							{
								this.AppendMonth();
								this.AppendDay();
							}
							else
							{
								this.AppendDay();
								this.AppendMonth();
							}
						}
						else
						{
							this.year = this.day;
							this.day = -1;
							if (!this.IsValidYear())
							{
								this.month = -1;
								return;
							}
							if (this.month == 0)
							{
								this.AppendMonth();
								this.AppendYear();
							}
							else
							{
								this.AppendYear();
								this.AppendMonth();
							}
						}
					}
				}
				else if (this.year == 0)
				{
					if (!this.IsValidYear())
					{
						this.month = -1;
						return;
					}
					this.month = 1;
					this.day = 2;
					if (!this.IsValidMonth() || !this.IsValidDay())
					{
						this.month = -1;
						return;
					}
					this.AppendYear();
					if (this.month == 1)
					{
						this.AppendMonth();
						this.AppendDay();
					}
					else
					{
						this.AppendDay();
						this.AppendMonth();
					}
				}
				else if (this.year == 1)
				{
					if (!this.IsValidYear())
					{
						this.month = -1;
						return;
					}
					bool needsCheck = true;
					if (this.month < 0)
					{
						if (this.day < 0)
						{
							// With the year in the middle, month and day take slots 0 and 2 by
							// culture order, swapping if the month is invalid; a known one of the
							// two fixes the other.
							this.month = (this.IsMonthBeforeDay() ? 0 : 2);
							this.day = 2 - this.month;
							if (!this.IsValidMonth())
							{
								this.day = this.month;
								this.month = 2 - this.day;
								if (!this.IsValidMonth())
								{
									this.month = -1;
									return;
								}
							}
							if (!this.IsValidDay())
							{
								this.month = -1;
								return;
							}
							needsCheck = false;
						}
						else
						{
							this.month = 2 - this.day;
						}
					}
					else if (this.day < 0)
					{
						this.day = 2 - this.month;
					}
					if (needsCheck)
					{
						if (!this.IsValidMonth() || !this.IsValidDay())
						{
							this.month = -1;
							return;
						}
					}
					if (this.month == 0)
					{
						this.AppendMonth();
						this.AppendYear();
						this.AppendDay();
					}
					else
					{
						this.AppendDay();
						this.AppendYear();
						this.AppendMonth();
					}
				}
				else if (this.year == 2)
				{
					if (!this.IsValidYear())
					{
						this.month = -1;
						return;
					}
					bool needsCheck2 = true;
					if (this.month < 0)
					{
						if (this.day < 0)
						{
							// With the year last, month and day take slots 0 and 1. For example,
							// 13, 5, 2024 already has year 2 and day 0 from the magnitude checks,
							// so the month is slot 1: 13 May 2024.
							this.month = (this.IsMonthBeforeDay() ? 0 : 1);
							this.day = 1 - this.month;
							if (!this.IsValidMonth())
							{
								this.day = this.month;
								this.month = 1 - this.day;
								if (!this.IsValidMonth())
								{
									this.month = -1;
									return;
								}
							}
							if (!this.IsValidDay())
							{
								this.month = -1;
								return;
							}
							needsCheck2 = false;
						}
						else
						{
							this.month = 1 - this.day;
						}
					}
					else if (this.day < 0)
					{
						this.day = 1 - this.month;
					}
					if (needsCheck2)
					{
						if (!this.IsValidMonth() || !this.IsValidDay())
						{
							this.month = -1;
							return;
						}
					}
					if (this.month == 0)
					{
						this.AppendMonth();
						this.AppendDay();
					}
					else
					{
						this.AppendDay();
						this.AppendMonth();
					}
					this.AppendYear();
				}
				else if (this.month == 0)
				{
					if (!this.IsValidMonth())
					{
						this.month = -1;
						return;
					}
					bool needsCheck3 = true;
					if (this.day < 0)
					{
						// The three slot indexes sum to 3, so once month and day are placed the
						// year is 3 minus the day's index. A one-digit third slot, or the
						// MonthYearDay order, makes it the day. So a month name, 15, 24 gives day
						// 15 and year 2024.
						if ((this.values[2] < 10 && this.ends[2] - this.starts[2] == 1) || this.formatSettings.GetDateOrder() == DataKind.MonthYearDay)
						{
							this.day = 2;
						}
						else
						{
							this.day = 1;
						}
						this.year = 3 - this.day;
						if (!this.IsValidYear())
						{
							this.month = -1;
							return;
						}
						if (this.IsValidDay())
						{
							needsCheck3 = false;
						}
						else
						{
							this.day = this.year;
							this.year = 3 - this.day;
						}
					}
					else
					{
						this.year = 3 - this.day;
					}
					if (needsCheck3 && (!this.IsValidYear() || !this.IsValidDay()))
					{
						this.month = -1;
						return;
					}
					this.AppendMonth();
					if (this.day == 1)
					{
						this.AppendDay();
						this.AppendYear();
					}
					else
					{
						this.AppendYear();
						this.AppendDay();
					}
				}
				else if (this.month == 1)
				{
					if (!this.IsValidMonth())
					{
						this.month = -1;
						return;
					}
					bool needsCheck4 = true;
					if (this.day < 0)
					{
						// With the month in the middle, a one-digit third slot is the day.
						// Otherwise a day-before-year order or a month written with more than two
						// characters makes slot 0 the day; for example 15, Jan, 24 gives 15
						// January 2024.
						if (this.values[2] < 10 && this.ends[2] - this.starts[2] == 1)
						{
							this.day = 2;
						}
						else
						{
							this.day = ((this.IsDayBeforeYear() || this.ends[1] - this.starts[1] > 2) ? 0 : 2);
						}
						this.year = 2 - this.day;
						if (!this.IsValidYear())
						{
							this.month = -1;
							return;
						}
						if (this.IsValidDay())
						{
							needsCheck4 = false;
						}
						else
						{
							this.day = this.year;
							this.year = 2 - this.day;
						}
					}
					else
					{
						this.year = 2 - this.day;
					}
					if (needsCheck4 && (!this.IsValidYear() || !this.IsValidDay()))
					{
						this.month = -1;
						return;
					}
					if (this.day == 0)
					{
						this.AppendDay();
						this.AppendMonth();
						this.AppendYear();
					}
					else
					{
						this.AppendYear();
						this.AppendMonth();
						this.AppendDay();
					}
				}
				else if (this.month == 2)
				{
					if (!this.IsValidMonth())
					{
						this.month = -1;
						return;
					}
					bool needsCheck5 = true;
					if (this.day < 0)
					{
						// With the month last, culture order decides whether slot 0 is the day or
						// the year, swapping if the day is invalid.
						this.day = (this.IsDayBeforeYear() ? 0 : 1);
						this.year = 1 - this.day;
						if (!this.IsValidYear())
						{
							this.month = -1;
							return;
						}
						if (this.IsValidDay())
						{
							needsCheck5 = false;
						}
						else
						{
							this.day = this.year;
							this.year = 1 - this.day;
						}
					}
					else
					{
						this.year = 1 - this.day;
					}
					if (needsCheck5 && (!this.IsValidYear() || !this.IsValidDay()))
					{
						this.month = -1;
						return;
					}
					if (this.day == 0)
					{
						this.AppendDay();
						this.AppendYear();
					}
					else
					{
						this.AppendYear();
						this.AppendDay();
					}
					this.AppendMonth();
				}
				else if (this.day == 0)
				{
					// With the day first, a one-digit third slot or the DayYearMonth order puts
					// the month last; the pair is swapped when the month is invalid.
					if ((this.values[2] < 10 && this.ends[2] - this.starts[2] == 1) || this.formatSettings.GetDateOrder() == DataKind.DayYearMonth)
					{
						this.month = 2;
					}
					else
					{
						this.month = 1;
					}
					this.year = 3 - this.month;
					if (!this.IsValidYear())
					{
						this.month = -1;
						return;
					}
					if (!this.IsValidMonth())
					{
						this.year = this.month;
						this.month = 3 - this.year;
						if (!this.IsValidYear() || !this.IsValidMonth())
						{
							this.month = -1;
							return;
						}
					}
					this.AppendDay();
					if (this.month == 1)
					{
						this.AppendMonth();
						this.AppendYear();
					}
					else
					{
						this.AppendYear();
						this.AppendMonth();
					}
				}
				else if (this.day == 1)
				{
					// With the day in the middle, a one-digit third slot or the YearDayMonth order
					// puts the month last.
					if ((this.values[2] < 10 && this.ends[2] - this.starts[2] == 1) || this.formatSettings.GetDateOrder() == DataKind.YearDayMonth)
					{
						this.month = 2;
					}
					else
					{
						this.month = 0;
					}
					this.year = 2 - this.month;
					if (!this.IsValidYear())
					{
						this.month = -1;
						return;
					}
					if (!this.IsValidMonth())
					{
						this.year = this.month;
						this.month = 2 - this.year;
						if (!this.IsValidYear() || !this.IsValidMonth())
						{
							this.month = -1;
							return;
						}
					}
					if (this.month == 0)
					{
						this.AppendMonth();
						this.AppendDay();
						this.AppendYear();
					}
					else
					{
						this.AppendYear();
						this.AppendDay();
						this.AppendMonth();
					}
				}
				else if (this.day == 2)
				{
					// With the day last, a one-digit first slot or the MonthYearDay order puts the
					// month first.
					if ((this.values[0] < 10 && this.ends[0] - this.starts[0] == 1) || this.formatSettings.GetDateOrder() == DataKind.MonthYearDay)
					{
						this.month = 0;
					}
					else
					{
						this.month = 1;
					}
					this.year = 1 - this.month;
					if (!this.IsValidYear())
					{
						this.month = -1;
						return;
					}
					if (!this.IsValidMonth())
					{
						this.year = this.month;
						this.month = 1 - this.year;
						if (!this.IsValidYear() || !this.IsValidMonth())
						{
							this.month = -1;
							return;
						}
					}
					if (this.month == 0)
					{
						this.AppendMonth();
						this.AppendYear();
					}
					else
					{
						this.AppendYear();
						this.AppendMonth();
					}
					this.AppendDay();
				}
				else
				{
					// With no unit known in three slots, whole orders are tried in turn until one
					// validates.
					this.ResolveByFallbackOrders();
					if (this.month < 0)
					{
						return;
					}
				}
			}
			if (this.month < 0)
			{
				return;
			}
			// From here month, day and year hold actual values rather than slot indexes.
			this.month = this.values[this.month];
			if (this.day < 0)
			{
				this.day = 1;
			}
			else
			{
				this.day = this.values[this.day];
			}
			this.year = this.ResolveYear();
		}

		/// <summary>
		/// False for orders that put the day before the month (DayMonthYear, YearDayMonth,
		/// DayYearMonth), and true for every other order.
		/// </summary>
		private bool IsMonthBeforeDay()
		{
			switch (this.formatSettings.GetDateOrder())
			{
			case DataKind.DayMonthYear:
			case DataKind.YearDayMonth:
			case DataKind.DayYearMonth:
				return false;
			default:
				return true;
			}
		}

		/// <summary>
		/// False for YearMonthDay, MonthYearDay and YearDayMonth, and true for every other order.
		/// </summary>
		private bool IsDayBeforeYear()
		{
			DataKind order = this.formatSettings.GetDateOrder();
			switch (order)
			{
			case DataKind.YearMonthDay:
			case DataKind.MonthYearDay:
				return false;
			}
			return order != DataKind.YearDayMonth;
		}

		/// <summary>
		/// Requires month to hold a slot index. February gives 28 or 29 from the resolved year.
		/// From August on it is 31 minus parity (September 30, October 31), and before that 30 plus
		/// parity (April 30, July 31).
		/// </summary>
		private int DaysInMonth()
		{
			int monthValue = this.values[this.month];
			if (monthValue == 2)
			{
				if (!DateTime.IsLeapYear(this.ResolveYear()))
				{
					return 28;
				}
				return 29;
			}
			else
			{
				if (monthValue >= 8)
				{
					return 31 - monthValue % 2;
				}
				return 30 + monthValue % 2;
			}
		}

		/// <summary>
		/// An unassigned year uses the current year. A year written with fewer than three
		/// characters and no keyword format becomes 20xx below 30 and 19xx otherwise, so 29 gives
		/// 2029, 30 gives 1930 and 5 gives 2005.
		/// </summary>
		private int ResolveYear()
		{
			int yearValue;
			if (this.year < 0)
			{
				DateTime today = DateTime.Today;
				yearValue = today.Year;
			}
			else
			{
				yearValue = this.values[this.year];
				if (this.partFormats[this.year] == null && this.ends[this.year] - this.starts[this.year] < 3)
				{
					if (yearValue < 30)
					{
						yearValue += 2000;
					}
					else
					{
						yearValue += 1900;
					}
				}
			}
			return yearValue;
		}

		/// <summary>
		/// A two-character year is always valid and a four-character one must exceed 1898. Other
		/// lengths are accepted only from a keyword format, so 1- and 3-digit numeric years fail.
		/// </summary>
		private bool IsValidYear()
		{
			int length = this.ends[this.year] - this.starts[this.year];
			if (length == 2)
			{
				return this.values[this.year] > -1;
			}
			if (length == 4)
			{
				return this.values[this.year] > 1898;
			}
			return this.partFormats[this.year] != null;
		}

		/// <summary>
		/// The month must be 1 to 12. A part of three or more characters that starts with '0' fails
		/// unless it came from a keyword.
		/// </summary>
		private bool IsValidMonth()
		{
			int monthValue = this.values[this.month];
			return monthValue > 0 && monthValue < 13 && (this.ends[this.month] - this.starts[this.month] < 3 || this.text[this.starts[this.month]] != '0' || this.partFormats[this.month] != null);
		}

		/// <summary>
		/// 29 February 1900 is accepted explicitly because DateTime.IsLeapYear is false for 1900.
		/// Otherwise the day must fall within the month's length and be at most two characters
		/// unless it came from a keyword.
		/// </summary>
		private bool IsValidDay()
		{
			if (this.values[this.day] == 29 && this.ResolveYear() == 1900 && this.values[this.month] == 2)
			{
				return true;
			}
			int dayValue = this.values[this.day];
			if (dayValue > 0 && dayValue <= this.DaysInMonth() && (this.ends[this.day] - this.starts[this.day] < 3 || this.partFormats[this.day] != null))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the Year flag and chooses the long or short StringTable pattern by written length
		/// (more than two characters), then appends the separator after the slot.
		/// </summary>
		private void AppendYear()
		{
			this.result.AddFlag(RecordFlag.Year);
			if (this.partFormats[this.year] != null)
			{
				this.format.Append(this.partFormats[this.year]);
				return;
			}
			if (this.ends[this.year] - this.starts[this.year] > 2)
			{
				this.format.Append(StringTable.xjd(-301416444));
			}
			else
			{
				this.format.Append(StringTable.xjd(-301416335));
			}
			this.AppendSeparatorAfter(this.year, true);
		}

		/// <summary>
		/// One character gives 'm' with MonthNumber. Two characters give 'm' or the padded pattern,
		/// chosen like the minute, with the Month flag. A name gives the MonthLetter or MonthName
		/// pattern depending on hasSuffix. A keyword format adds no flag here.
		/// </summary>
		private void AppendMonth()
		{
			if (this.partFormats[this.month] != null)
			{
				this.format.Append(this.partFormats[this.month]);
				return;
			}
			int length = this.ends[this.month] - this.starts[this.month];
			if (length == 1)
			{
				this.format.Append('m');
				this.result.AddFlag(RecordFlag.MonthNumber);
			}
			else if (length == 2)
			{
				if (this.values[this.month] < 10 || (this.day > -1 && this.values[this.day] < 10 && this.ends[this.day] - this.starts[this.day] > 1))
				{
					this.format.Append(StringTable.xjd(-301416426));
				}
				else
				{
					this.format.Append('m');
				}
				this.result.AddFlag(RecordFlag.Month);
			}
			else if (this.hasSuffix)
			{
				this.format.Append(StringTable.xjd(-301416344));
				this.result.AddFlag(RecordFlag.MonthLetter);
			}
			else
			{
				this.format.Append(StringTable.xjd(-301416347));
				this.result.AddFlag(RecordFlag.MonthName);
			}
			this.AppendSeparatorAfter(this.month, true);
		}

		/// <summary>
		/// A one-character day gives 'd'. Otherwise the padded pattern is used when the value is
		/// below 10 or a two-character month is below 10, and 'd' otherwise.
		/// </summary>
		private void AppendDay()
		{
			this.result.AddFlag(RecordFlag.Day);
			if (this.partFormats[this.day] != null)
			{
				this.format.Append(this.partFormats[this.day]);
				return;
			}
			if (this.ends[this.day] - this.starts[this.day] == 1)
			{
				this.format.Append('d');
			}
			else if (this.values[this.day] < 10 || (this.month > -1 && this.values[this.month] < 10 && this.ends[this.month] - this.starts[this.month] == 2))
			{
				this.format.Append(StringTable.xjd(-301416365));
			}
			else
			{
				this.format.Append('d');
			}
			this.AppendSeparatorAfter(this.day, true);
		}

		/// <summary>
		/// Tries the culture's order first and then a fixed list of alternatives for it, stopping
		/// at the first order that validates. Each failed attempt leaves month at -1, and the next
		/// TryOrder overwrites all three indexes.
		/// </summary>
		private void ResolveByFallbackOrders()
		{
			DataKind order = this.formatSettings.GetDateOrder();
			this.TryOrder(order);
			if (this.month > -1)
			{
				return;
			}
			switch (this.formatSettings.GetDateOrder())
			{
			case DataKind.MonthDayYear:
				this.TryOrder(DataKind.DayMonthYear);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.YearMonthDay);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.YearDayMonth);
				return;
			case DataKind.DayMonthYear:
				this.TryOrder(DataKind.MonthDayYear);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.YearMonthDay);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.YearDayMonth);
				return;
			case DataKind.YearMonthDay:
				this.TryOrder(DataKind.MonthDayYear);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.DayMonthYear);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.YearDayMonth);
				return;
			case DataKind.YearDayMonth:
				this.TryOrder(DataKind.DayMonthYear);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.YearMonthDay);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.MonthDayYear);
				return;
			case DataKind.MonthYearDay:
				this.TryOrder(DataKind.DayYearMonth);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.DayMonthYear);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.MonthDayYear);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.YearMonthDay);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.YearDayMonth);
				return;
			case DataKind.DayYearMonth:
				this.TryOrder(DataKind.MonthYearDay);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.DayMonthYear);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.MonthDayYear);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.YearMonthDay);
				if (this.month > -1)
				{
					return;
				}
				this.TryOrder(DataKind.YearDayMonth);
				return;
			}
		}

		/// <summary>
		/// Assigns the three slots in the given order, validates year, month and day, and appends
		/// their patterns in text order on success. An order it does not list leaves everything
		/// untouched.
		/// </summary>
		private void TryOrder(DataKind order)
		{
			switch (order)
			{
			case DataKind.MonthDayYear:
				this.month = 0;
				this.day = 1;
				this.year = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
				{
					this.month = -1;
					return;
				}
				this.AppendMonth();
				this.AppendDay();
				this.AppendYear();
				return;
			case DataKind.DayMonthYear:
				this.day = 0;
				this.month = 1;
				this.year = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
				{
					this.month = -1;
					return;
				}
				this.AppendDay();
				this.AppendMonth();
				this.AppendYear();
				return;
			case DataKind.YearMonthDay:
				this.year = 0;
				this.month = 1;
				this.day = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
				{
					this.month = -1;
					return;
				}
				this.AppendYear();
				this.AppendMonth();
				this.AppendDay();
				return;
			case DataKind.YearDayMonth:
				this.year = 0;
				this.day = 1;
				this.month = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
				{
					this.month = -1;
					return;
				}
				this.AppendYear();
				this.AppendDay();
				this.AppendMonth();
				return;
			case DataKind.DayYearMonth:
				this.day = 0;
				this.year = 1;
				this.month = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
				{
					this.month = -1;
					return;
				}
				this.AppendDay();
				this.AppendYear();
				this.AppendMonth();
				return;
			case DataKind.MonthYearDay:
				this.month = 0;
				this.year = 1;
				this.day = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay())
				{
					this.month = -1;
					return;
				}
				this.AppendMonth();
				this.AppendYear();
				this.AppendDay();
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Space, comma, hyphen, slash and the culture's group separator count as separators after
		/// a month name.
		/// </summary>
		private bool IsDateSeparator(char ch)
		{
			return ch == ' ' || ch == ',' || ch == '-' || ch == '/' || ch == this.formatSettings.GetGroupSeparator();
		}

		/// <summary>
		/// Sets month to -1 whatever the arguments are, so the caller's next month check returns
		/// null.
		/// </summary>
		private void MarkDateUnresolved(int start, int end)
		{
			this.month = -1;
		}

		/// <summary>
		/// Sets minute to -1 whatever the arguments are, so the caller's next minute check returns
		/// null.
		/// </summary>
		private void MarkTimeUnresolved(int start, int end)
		{
			this.minute = -1;
		}

		/// <summary>
		/// Reads the format held by the shared result, which reflects the most recent parse.
		/// </summary>
		public string GetFormat()
		{
			return this.result.agkf();
		}
	}
}
