/*
 * Answers cell-information queries for a formula evaluator. Each internal static method takes a
 * cell collection, a row, a column and an EvalContext3, and returns either a StringTable code or a
 * 0.0/1.0 flag. Style-based queries go through GetStyle. When the style has a custom format
 * string, context.alwv.abak parses it into a FormatEntry tree; otherwise the built-in index from
 * chza decides. GetFormatCode walks that tree recursively by category, with HasParentheses,
 * GetDateFormatCode and AppendNumberCode building the parts of the returned code.
 */
using System;
using System.Text;

using Aspose.Cells;

internal sealed class CellFormatHelper
{
	/// <summary>
	/// Returns a code only for a cell that exists and holds a string. A missing cell, any other
	/// value type, or an alignment not listed in the switch gives an empty string.
	/// </summary>
	internal static string GetAlignmentText(Cells cells, int row, int column, EvalContext3 context)
	{
		Cell cell = cells.CheckCell(row, column);
		if (cell == null)
		{
			return string.Empty;
		}
		if (cell.Type == CellValueType.IsString)
		{
			// Left, distributed, general and justify share one code, and center and center-across
			// share another.
			switch (cell.cbkm().HorizontalAlignment)
			{
				case TextAlignmentType.Left:
				case TextAlignmentType.Distributed:
				case TextAlignmentType.General:
				case TextAlignmentType.Justify:
					return StringTable.xjd(-301356183);
				case TextAlignmentType.Right:
					return StringTable.xjd(-301352431);
				case TextAlignmentType.CenterAcross:
				case TextAlignmentType.Center:
					return StringTable.xjd(-301419994);
				case TextAlignmentType.Fill:
					return StringTable.xjd(-301423976);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// With a custom format string, the flag is alks() on the parsed entry's Locale(). Without one,
	/// only built-in indices 6, 8, 38 and 40 give 1.0.
	/// </summary>
	internal static double GetCurrencyFlag(Cells cells, int row, int column, EvalContext3 context)
	{
		int formatIndex;
		Style style = GetStyle(cells, row, column);
		if (style == null)
		{
			return 0.0;
		}
		FormatEntry entry;
		string custom = style.chzg();
		if (!string.IsNullOrEmpty(custom))
		{
			entry = context.alwv.abak(custom);
			// For a conditional entry, any section with alks() set gives 1.0 at once.
			if (entry.NumberCategory() == FormatFlags.Conditional)
			{
				ConditionalToken token = (ConditionalToken)entry;
				foreach (FormatEntry section in token.bhri())
				{
					if (section.Locale().alks())
					{
						return 1.0;
					}
				}
				// Reached only when no section matched; the fallback entry bhrj is tested the same
				// way, and a null fallback gives 0.0.
				FormatEntry fallback = token.bhrj();
				if (fallback == null)
				{
					return 0.0;
				}
				if (!fallback.Locale().alks())
				{
					return 0.0;
				}
				return 1.0;
			}
			if (!entry.Locale().alks())
			{
				return 0.0;
			}
			return 1.0;
		}
		formatIndex = style.chza();
		switch (formatIndex)
		{
			case 6:
			case 8:
			case 38:
			case 40:
				return 1.0;
			default:
				return 0.0;
		}
	}

	/// <summary>
	/// A missing style gives the same code as index 0. A custom format string is parsed and handed
	/// to GetFormatCode. Otherwise the built-in index picks from a fixed table, and any index
	/// outside 0 to 58 falls to the default.
	/// </summary>
	internal static string GetNumberFormatName(Cells cells, int row, int column, EvalContext3 context)
	{
		Style style = GetStyle(cells, row, column);
		if (style == null)
		{
			return StringTable.xjd(-301452647);
		}
		string custom = style.chzg();
		if (!string.IsNullOrEmpty(custom))
		{
			return GetFormatCode(custom, context.alwv.abak(custom), context);
		}
		// Indices 12, 13, 45 to 47 and 49 return the same code as 0 and the default. Indices 14,
		// 22, 27 to 31, 34 to 36 and 50 to 58 share another code.
		switch (style.chza())
		{
			case 0:
				return StringTable.xjd(-301452647);
			case 1:
				return StringTable.xjd(-301452655);
			case 2:
				return StringTable.xjd(-301452664);
			case 3:
				return StringTable.xjd(-301452665);
			case 4:
				return StringTable.xjd(-301452546);
			case 5:
				return StringTable.xjd(-301452555);
			case 6:
				return StringTable.xjd(-301452564);
			case 7:
				return StringTable.xjd(-301452582);
			case 8:
				return StringTable.xjd(-301452591);
			case 9:
				return StringTable.xjd(-301452593);
			case 10:
				return StringTable.xjd(-301452602);
			case 11:
				return StringTable.xjd(-301452739);
			case 12:
				return StringTable.xjd(-301452647);
			case 13:
				return StringTable.xjd(-301452647);
			case 14:
				return StringTable.xjd(-301360214);
			case 15:
				return StringTable.xjd(-301452748);
			case 16:
				return StringTable.xjd(-301452765);
			case 17:
				return StringTable.xjd(-301452774);
			case 18:
				return StringTable.xjd(-301452783);
			case 19:
				return StringTable.xjd(-301452792);
			case 20:
				return StringTable.xjd(-301452793);
			case 21:
				return StringTable.xjd(-301452674);
			case 22:
				return StringTable.xjd(-301360214);
			case 23:
				return StringTable.xjd(-301452665);
			case 24:
				return StringTable.xjd(-301452683);
			case 25:
				return StringTable.xjd(-301452546);
			case 26:
				return StringTable.xjd(-301452701);
			case 27:
				return StringTable.xjd(-301360214);
			case 28:
				return StringTable.xjd(-301360214);
			case 29:
				return StringTable.xjd(-301360214);
			case 30:
				return StringTable.xjd(-301360214);
			case 31:
				return StringTable.xjd(-301360214);
			case 32:
				return StringTable.xjd(-301452674);
			case 33:
				return StringTable.xjd(-301452674);
			case 34:
				return StringTable.xjd(-301360214);
			case 35:
				return StringTable.xjd(-301360214);
			case 36:
				return StringTable.xjd(-301360214);
			case 37:
				return StringTable.xjd(-301452665);
			case 38:
				return StringTable.xjd(-301452683);
			case 39:
				return StringTable.xjd(-301452546);
			case 40:
				return StringTable.xjd(-301452701);
			case 41:
				return StringTable.xjd(-301452665);
			case 42:
				return StringTable.xjd(-301452555);
			case 43:
				return StringTable.xjd(-301452546);
			case 44:
				return StringTable.xjd(-301452582);
			case 45:
				return StringTable.xjd(-301452647);
			case 46:
				return StringTable.xjd(-301452647);
			case 47:
				return StringTable.xjd(-301452647);
			case 48:
				return StringTable.xjd(-301452711);
			case 49:
				return StringTable.xjd(-301452647);
			case 50:
				return StringTable.xjd(-301360214);
			case 51:
				return StringTable.xjd(-301360214);
			case 52:
				return StringTable.xjd(-301360214);
			case 53:
				return StringTable.xjd(-301360214);
			case 54:
				return StringTable.xjd(-301360214);
			case 55:
				return StringTable.xjd(-301360214);
			case 56:
				return StringTable.xjd(-301360214);
			case 57:
				return StringTable.xjd(-301360214);
			case 58:
				return StringTable.xjd(-301360214);
			default:
				return StringTable.xjd(-301452647);
		}
	}

	/// <summary>
	/// A custom string lacking either parenthesis gives 0.0 without being parsed. Otherwise the
	/// parsed entry formats -111111, 111111 and 0 in that order through ndt, using the formatter
	/// from aayj.xpd(). The first result that is wrapped in parentheses gives 1.0.
	/// </summary>
	internal static double IsAccountingFormat(Cells cells, int row, int column, EvalContext3 context)
	{
		Style style = GetStyle(cells, row, column);
		if (style == null)
		{
			return 0.0;
		}
		string custom = style.chzg();
		FormatEntry entry;
		char[] formatted;
		if (!string.IsNullOrEmpty(custom))
		{
			// IndexOf matches a parenthesis anywhere, quoted or escaped ones included, so the
			// formatting tests below decide the result.
			if (custom.IndexOf('(') > -1 && custom.IndexOf(')') > -1)
			{
				entry = context.alwv.abak(custom);
				formatted = entry.ndt(context.alwv.aayj.xpd(), (object)(-111111.0)).brto();
				// Length > 1 keeps a lone "(" from counting, since it would match both ends.
				if (formatted.Length > 1 && formatted[0] == '(' && formatted[formatted.Length - 1] == ')')
				{
					return 1.0;
				}
				formatted = entry.ndt(context.alwv.aayj.xpd(), (object)111111.0).brto();
				if (formatted.Length > 1 && formatted[0] == '(' && formatted[formatted.Length - 1] == ')')
				{
					return 1.0;
				}
				formatted = entry.ndt(context.alwv.aayj.xpd(), (object)0.0).brto();
				if (formatted.Length > 1 && formatted[0] == '(' && formatted[formatted.Length - 1] == ')')
				{
					return 1.0;
				}
			}
			return 0.0;
		}
		int formatIndex = style.chza();
		// Each unsigned subtraction folds a two-sided range check into one: (uint)(i - 5) <= 3
		// holds only for 5 to 8, and (uint)(i - 37) <= 7 only for 37 to 44. Index 4 wraps to
		// 0xFFFFFFFF and fails.
		if ((uint)(formatIndex - 5) <= 3u || (uint)(formatIndex - 37) <= 7u)
		{
			return 1.0;
		}
		return 0.0;
	}

	/// <summary>
	/// Gives 1.0 only when a style is found and its IsLocked is true.
	/// </summary>
	internal static double IsCellLocked(Cells cells, int row, int column, EvalContext3 context)
	{
		Style style = GetStyle(cells, row, column);
		if (style == null)
		{
			return 0.0;
		}
		if (!style.IsLocked)
		{
			return 0.0;
		}
		return 1.0;
	}

	/// <summary>
	/// Reads the raw cell record through cells.Rows.chom.vyf rather than a Cell object. A missing
	/// record and an IsNull value share one code, strings get a second, and every other value type
	/// gets a third.
	/// </summary>
	internal static string GetCellValueTypeName(Cells cells, int row, int column, EvalContext3 context)
	{
		CellRecord4 record = new CellRecord4(column);
		record = cells.Rows.chom.vyf(row, record, 4);
		if (record == null)
		{
			return StringTable.xjd(-301371544);
		}
		CellValueType valueType = record.bwap();
		if (valueType == CellValueType.IsNull)
		{
			return StringTable.xjd(-301371544);
		}
		if (valueType == CellValueType.IsString)
		{
			return StringTable.xjd(-301432565);
		}
		return StringTable.xjd(-301452720);
	}

	/// <summary>
	/// Resolves the style through the index that cbni(row, column) returns. Each caller treats null
	/// as no style and returns its default.
	/// </summary>
	private static Style GetStyle(Cells cells, int row, int column)
	{
		return cells.cbnq().cjfi().yan(cells.cbni(row, column));
	}

	/// <summary>
	/// Builds a code from a parsed FormatEntry by its NumberCategory; format is the entry's source
	/// text, used for the parenthesis and currency checks. Elapsed and date codes get a suffix when
	/// the source has a parenthesis, and number codes get it when aiks().biio() is set. Conditional
	/// and branch entries recurse into their parts, and unknown categories give the index-0 code.
	/// </summary>
	private static string GetFormatCode(string format, FormatEntry entry, EvalContext3 context)
	{
		FormatEntry first;
		ComparisonOperand[] operands;
		StringBuilder builder;
		FormatEntry[] sections;
		FormatEntry second;
		int index;
		ConditionalBranch branch;
		StringBuilder numberBuilder;
		FormatEntry section;
		switch (entry.NumberCategory())
		{
			case FormatFlags.Number:
				numberBuilder = new StringBuilder(10);
				NumberFormatBase numberFormat = (NumberFormatBase)entry;
				AppendNumberCode(format, numberFormat, context, numberBuilder);
				if (numberFormat.aiks().biio())
				{
					numberBuilder.Append(StringTable.xjd(-301452728));
				}
				return numberBuilder.ToString();
			case FormatFlags.Elapsed:
				// The elapsed code is a fixed prefix followed by the text that
				// NumberFormatter.aped makes from aiks().biii().
				string elapsedCode = StringTable.xjd(-301452729) + NumberFormatter.aped(((DateTimeToken)entry).aiks().biii());
				if (HasParentheses(format))
				{
					return elapsedCode + StringTable.xjd(-301452728);
				}
				return elapsedCode;
			case FormatFlags.Text:
				if (HasParentheses(format))
				{
					return StringTable.xjd(-301452353);
				}
				return StringTable.xjd(-301452647);
			case FormatFlags.Date:
				string dateCode = GetDateFormatCode((CellRecord)entry, context);
				if (HasParentheses(format))
				{
					return dateCode + StringTable.xjd(-301452728);
				}
				return dateCode;
			case FormatFlags.Conditional:
				ConditionalToken token = (ConditionalToken)entry;
				operands = token.bhrh();
				sections = token.bhri();
				bool allPlain;
				// The two-part path needs at least two operands and stu true for both operand
				// values bjeh. The first operator must be GreaterThan or GreaterOrEqual, and the
				// second None or LessThan. Every other conditional falls through to section 0.
				if (operands.Length >= 2 && DoubleFormatter.stu(operands[0].bjeh()) && DoubleFormatter.stu(operands[1].bjeh()))
				{
					if (operands[0].bjeg() == OperatorType.GreaterThan || operands[0].bjeg() == OperatorType.GreaterOrEqual)
					{
						if (operands[1].bjeg() == OperatorType.None || operands[1].bjeg() == OperatorType.LessThan)
						{
							builder = new StringBuilder(10);
							first = sections[0];
							second = sections[1];
							// A numeric first section is preferred. If only the second is numeric,
							// its format is used, but with the first section's source text alkq
							// for the currency check.
							if (first.NumberCategory() == FormatFlags.Number)
							{
								AppendNumberCode(first.Locale().alkq(), (NumberFormatBase)first, context, builder);
							}
							else if (second.NumberCategory() == FormatFlags.Number)
							{
								AppendNumberCode(first.Locale().alkq(), (NumberFormatBase)second, context, builder);
							}
							else
							{
								// When both sections are single and zero-length, there is a
								// special case. With no further sections, or only further single,
								// empty ones, the result is a fixed code. Otherwise the first
								// section's own code is appended recursively.
								if (first.NumberCategory() == FormatFlags.Section && second.NumberCategory() == FormatFlags.Section && ((NumberFormatSection)first).IsSingleSection() && ((NumberFormatSection)second).IsSingleSection() && ((NumberFormatSection)first).GetTotalLength() < 1 && ((NumberFormatSection)second).GetTotalLength() < 1)
								{
									if (sections.Length < 3)
									{
										return StringTable.xjd(-301457173);
									}
									allPlain = true;
									// The scan starts at 2 because sections 0 and 1 were already
									// checked; the first section with content stops it.
									for (index = 2; index < sections.Length; index++)
									{
										section = sections[index];
										if (section.NumberCategory() != FormatFlags.Section || !((NumberFormatSection)section).IsSingleSection() || ((NumberFormatSection)section).GetTotalLength() > 0)
										{
											allPlain = false;
											break;
										}
									}
									if (allPlain)
									{
										return StringTable.xjd(-301457173);
									}
								}
								builder.Append(GetFormatCode(first.Locale().alkq(), first, context));
							}
							// A '-' is added when either of the first two sections has alks() set.
							if (first.Locale().alks() || second.Locale().alks())
							{
								builder.Append('-');
							}
							if (first.NumberCategory() == FormatFlags.Number)
							{
								if (((NumberFormatBase)first).aiks().biio())
								{
									builder.Append(StringTable.xjd(-301452728));
								}
							}
							else if (HasParentheses(first.Locale().alkq()))
							{
								builder.Append(StringTable.xjd(-301452728));
							}
							return builder.ToString();
						}
					}
				}
				// Fallback for every conditional that misses the two-part path: the code of
				// section 0, built from that section's own source text.
				FormatEntry fallback = sections[0];
				return GetFormatCode(fallback.Locale().alkq(), fallback, context);
			case FormatFlags.Branch:
				// Uses abje when present, else abjf, and passes the outer source text unchanged.
				// With neither, the result is the index-0 code.
				branch = (ConditionalBranch)entry;
				if (branch.abje() != null)
				{
					return GetFormatCode(format, branch.abje(), context);
				}
				if (branch.abjf() != null)
				{
					return GetFormatCode(format, branch.abjf(), context);
				}
				return StringTable.xjd(-301452647);
			default:
				return StringTable.xjd(-301452647);
		}
	}

	/// <summary>
	/// A null string gives false. A backslash consumes the next character, and an escaped '(' also
	/// counts. Every other character advances through CharSkipper.bbrx, so anything it steps over
	/// is never examined. bbrx must return a later position, or the loop does not end.
	/// </summary>
	private static bool HasParentheses(string format)
	{
		if (format != null)
		{
			char[] chars = format.ToCharArray();
			int position = 0;
			while (position < chars.Length)
			{
				if (chars[position] == '(')
				{
					return true;
				}
				if (chars[position] == '\\')
				{
					// A trailing backslash ends the scan with false.
					position++;
					if (position >= chars.Length)
					{
						break;
					}
					if (chars[position] == '(')
					{
						return true;
					}
					position++;
				}
				else
				{
					position = CharSkipper.bbrx(chars, position, chars.Length);
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Checks groups in a fixed order: year or era-year, then month with day, then AM/PM, then hour
	/// with minute. The first matching group picks the code, and anything else gets the index-0
	/// code.
	/// </summary>
	private static string GetDateFormatCode(CellRecord record, EvalContext3 context)
	{
		if (record.yzf(RecordFlag.Year) || record.yzf(RecordFlag.EraYear))
		{
			if (record.yzf(RecordFlag.Day))
			{
				switch (record.yzi())
				{
					case DataKind.MonthDayYear:
						if (record.yzf(RecordFlag.Weekday))
						{
							return StringTable.xjd(-301452765);
						}
						return StringTable.xjd(-301360214);
					case DataKind.DayMonthYear:
						return StringTable.xjd(-301452748);
					case DataKind.YearMonthDay:
						// A year-month-day entry gets the day-month-year code only when the
						// context's own order from wgo is also YearMonthDay.
						if (context.alwv.aayj.xoy().wgo() == DataKind.YearMonthDay)
						{
							return StringTable.xjd(-301452748);
						}
						return StringTable.xjd(-301452647);
					default:
						return StringTable.xjd(-301452647);
				}
			}
			if (record.yzf(RecordFlag.Weekday))
			{
				return StringTable.xjd(-301452748);
			}
			return StringTable.xjd(-301452774);
		}
		if (record.yzf(RecordFlag.MonthName | RecordFlag.MonthAbbrev | RecordFlag.MonthNumber) && record.yzf(RecordFlag.Day))
		{
			if (record.yzf(RecordFlag.MonthName | RecordFlag.MonthAbbrev))
			{
				return StringTable.xjd(-301452765);
			}
			return StringTable.xjd(-301452363);
		}
		// AM/PM is tested before hour with minute, so an entry with both flags takes the AM/PM
		// codes.
		if (record.yzf(RecordFlag.AmPm))
		{
			if (record.yzf(RecordFlag.Second))
			{
				return StringTable.xjd(-301452792);
			}
			return StringTable.xjd(-301452783);
		}
		if (record.yzf(RecordFlag.Hour) && record.yzf(RecordFlag.Minute))
		{
			if (record.yzf(RecordFlag.Second))
			{
				return StringTable.xjd(-301452674);
			}
			return StringTable.xjd(-301452793);
		}
		return StringTable.xjd(-301452647);
	}

	/// <summary>
	/// Appends a one-letter kind, then the text that aped makes from aiks().biii(). 'C' is chosen
	/// on the first currency hit, and the method returns there. If the scan finds no hit, for
	/// example when the symbol appears only inside brackets, the scale and biin tests at the end
	/// choose the letter instead.
	/// </summary>
	private static void AppendNumberCode(string format, NumberFormatBase numberFormat, EvalContext3 context, StringBuilder builder)
	{
		if (format.IndexOf(context.alwv.aayj.xop().NumberFormat.CurrencySymbol) > -1)
		{
			char currency = context.alwv.aayj.xop().NumberFormat.CurrencySymbol[0];
			char[] chars = format.ToCharArray();
			int position = 0;
			while (position < chars.Length)
			{
				char current = chars[position];
				char quote;
				switch (current)
				{
					case '"':
					case '\'':
						// The bound makes position + 2 a valid index. A symbol alone between a
						// matching pair of quotes counts as currency, although other quoted text
						// is skipped.
						if (position < chars.Length - 2 && chars[position + 2] == chars[position] && chars[position + 1] == currency)
						{
							builder.Append('C');
							builder.Append(NumberFormatter.aped(numberFormat.aiks().biii()));
							return;
						}
						quote = chars[position];
						position++;
						// Stops on the closing quote; the position++ after the switch steps past
						// it.
						while (position < chars.Length)
						{
							if (chars[position] == quote)
							{
								break;
							}
							position++;
						}
						break;
					case '[':
						position++;
						while (position < chars.Length)
						{
							if (chars[position] == ']')
							{
								break;
							}
							position++;
						}
						break;
					default:
						if (chars[position] == currency)
						{
							builder.Append('C');
							builder.Append(NumberFormatter.aped(numberFormat.aiks().biii()));
							return;
						}
						break;
				}
				position++;
			}
		}
		// Uses 'P' when the scale biih is not 1 and its rounded log10 is not a multiple of 3. For
		// example, 100 gives 2, so 'P'; 1000 gives 3 and goes on to the biin test, which chooses
		// ',' or 'F'.
		if (numberFormat.aiks().biih() != 1 && (int)Math.Round(Math.Log10(numberFormat.aiks().biih())) % 3 != 0)
		{
			builder.Append('P');
		}
		else if (numberFormat.aiks().biin())
		{
			builder.Append(',');
		}
		else
		{
			builder.Append('F');
		}
		builder.Append(NumberFormatter.aped(numberFormat.aiks().biii()));
	}
}
