/*
 * Answers per-cell information queries for formula calculation: an alignment prefix, a colour
 * flag, a format code, a parentheses flag, a lock flag and a type letter. Most queries resolve the
 * cell's style through GetStyle. When the style has a custom number format, it is parsed through
 * the formatter cache in relInfo; otherwise the built-in format number is mapped through fixed
 * tables. The private GetFormat overload walks a parsed formatter by pattern type and recurses
 * into conditional and general sub-formatters. HasParenthesis, GetDateFormat and GetNumberFormat
 * supply its pieces.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Format;
using System.Text;
using Aspose.Cells.Design;
using Aspose.Cells.Utility;
using Aspose.Cells.SMath;

namespace Aspose.Cells.FormulaModel
{
	internal class CalcCell
	{
		/// <summary>
		/// Only string cells get a prefix, chosen by the horizontal alignment of the cell's own
		/// style; a missing cell, a non-string value, or an alignment not listed in the switch all
		/// yield an empty string.
		/// </summary>
		internal static string GetPrefix(Cells cells, int row, int column,FormulaCalcRelInfo relInfo)
		{
			Cell cell = cells.CheckCell(row, column);
			if (cell == null)
			{
				return "";
			}
			if (cell.Type == CellValueType.IsString)
			{
				switch (cell.GetOriginalStyle().HorizontalAlignment)
				{
					case TextAlignmentType.Center:
					case TextAlignmentType.CenterAcross:
						return "^";
					case TextAlignmentType.Justify:
					case TextAlignmentType.Distributed:
					case TextAlignmentType.General:
					case TextAlignmentType.Left:
						return "'";
					case TextAlignmentType.Right:
						return "\"";
					case TextAlignmentType.Fill:
						return "\\";
				}
			}
			return "";
		}

		/// <summary>
		/// Returns 1.0 when the number format can colour values. With a custom format the parsed
		/// formatter decides; with a built-in format only numbers 6, 8, 38 and 40 return 1.0. A
		/// missing style returns 0.0.
		/// </summary>
		internal static double GetColor(Cells cells, int row, int column,FormulaCalcRelInfo relInfo)
		{
			Style style = GetStyle(cells, row, column);
			if (style == null)
			{
				return 0.0;
			}
			string internalCustom = style.GetInternalCustom();
			if (!string.IsNullOrEmpty(internalCustom))
			{
				ICellsFormatter formatter = relInfo.Cache.GetFormatter(internalCustom);
				// For a multi-section format, any section with a colour is enough. The default
				// section is checked only when no section has one, and a missing default counts as
				// no colour.
				if (formatter.NumberPatternType == NumberPatternType.Conditional)
				{
					FormatterCombination formatterCombination = (FormatterCombination)formatter;
					ICellsFormatter[] formatters = formatterCombination.Formatters;
					for (int i = 0; i < formatters.Length; i++)
					{
						if (formatters[i].FormatterParams.HasColor)
						{
							return 1.0;
						}
					}
					ICellsFormatter defaultFormatter = formatterCombination.DefaultFormatter;
					if (defaultFormatter != null)
					{
						return defaultFormatter.FormatterParams.HasColor ? 1.0 : 0.0;
					}
					return 0.0;
				}
				return formatter.FormatterParams.HasColor ? 1.0 : 0.0;
			}
			switch (style.GetInternalNumber())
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
		/// A missing style gives "G". A custom pattern takes precedence over the built-in number,
		/// and only the built-in case uses the table below.
		/// </summary>
		internal static string GetFormat(Cells cells, int row, int column,FormulaCalcRelInfo relInfo)
		{
			Style style = GetStyle(cells, row, column);
			if (style == null)
			{
				return "G";
			}
			string internalCustom = style.GetInternalCustom();
			int internalNumber = style.GetInternalNumber();
			if (!string.IsNullOrEmpty(internalCustom))
			{
				return GetFormat(internalCustom, relInfo.Cache.GetFormatter(internalCustom),relInfo);
			}
			switch (internalNumber)
			{
				case 0:
					return "G";
				case 1:
					return "F0";
				case 2:
					return "F2";
				case 3:
					return ",0";
				case 4:
					return ",2";
				case 5:
					return "C0";
				case 6:
					return "C0-";
				case 7:
					return "C2";
				case 8:
					return "C2-";
				case 9:
					return "P0";
				case 10:
					return "P2";
				case 11:
					return "S2";
				case 12:
					return "G";
				case 13:
					return "G";
				case 14:
					return "D4";
				case 15:
					return "D1";
				case 16:
					return "D2";
				case 17:
					return "D3";
				case 18:
					return "D7";
				case 19:
					return "D6";
				case 20:
					return "D9";
				case 21:
					return "D8";
				case 22:
					return "D4";
				case 23:
					return ",0";
				case 24:
					return ",0-";
				case 25:
					return ",2";
				case 26:
					return ",2-";
				case 27:
					return "D4";
				case 28:
					return "D4";
				case 29:
					return "D4";
				case 30:
					return "D4";
				case 31:
					return "D4";
				case 32:
					return "D8";
				case 33:
					return "D8";
				case 34:
					return "D4";
				case 35:
					return "D4";
				case 36:
					return "D4";
				case 37:
					return ",0";
				case 38:
					return ",0-";
				case 39:
					return ",2";
				case 40:
					return ",2-";
				case 41:
					return ",0";
				case 42:
					return "C0";
				case 43:
					return ",2";
				case 44:
					return "C2";
				case 45:
					return "G";
				case 46:
					return "G";
				case 47:
					return "G";
				case 48:
					return "S1";
				case 49:
					return "G";
				case 50:
					return "D4";
				case 51:
					return "D4";
				case 52:
					return "D4";
				case 53:
					return "D4";
				case 54:
					return "D4";
				case 55:
					return "D4";
				case 56:
					return "D4";
				case 57:
					return "D4";
				case 58:
					return "D4";
				// Built-in numbers outside the table fall back to the general code as well.
				default:
					return "G";
			}
		}
		/// <summary>
		/// Returns 1.0 when the format wraps values in parentheses. A custom format is tested by
		/// formatting sample values, and a built-in format by a fixed list of numbers.
		/// </summary>
		internal static double GetParentheses(Cells cells, int row, int column,FormulaCalcRelInfo relInfo)
		{
			Style style = GetStyle(cells, row, column);
			if (style == null)
			{
				return 0.0;
			}
			string internalCustom = style.GetInternalCustom();
			if (!string.IsNullOrEmpty(internalCustom))
			{
				// Sample formatting is attempted only if the pattern text contains both '(' and
				// ')' somewhere; a custom pattern lacking either returns 0.0 without formatting
				// anything.
				if (internalCustom.IndexOf('(') > -1 && internalCustom.IndexOf(')') > -1)
				{
					ICellsFormatter formatter = relInfo.Cache.GetFormatter(internalCustom);
					// The negative sample -111111 is tried first, then 111111, then 0; a hit needs
					// at least two characters, with '(' first and ')' last.
					char[] value = formatter.Format(relInfo.Cache.FormatRelInfo.DefaultFormatOptions, -111111d).Value;
					if (value.Length > 1 && value[0] == '(' && value[value.Length - 1] == ')')
					{
						return 1.0;
					}
					value = formatter.Format(relInfo.Cache.FormatRelInfo.DefaultFormatOptions, 111111d).Value;
					if (value.Length > 1 && value[0] == '(' && value[value.Length - 1] == ')')
					{
						return 1.0;
					}
					value = formatter.Format(relInfo.Cache.FormatRelInfo.DefaultFormatOptions, 0d).Value;
					if (value.Length > 1 && value[0] == '(' && value[value.Length - 1] == ')')
					{
						return 1.0;
					}
				}
				return 0.0;
			}
			int internalNumber = style.GetInternalNumber();
			switch (internalNumber)
			{
				case 5:
				case 6:
				case 7:
				case 8:
				case 37:
				case 38:
				case 39:
				case 40:
				case 41:
				case 42:
				case 43:
				case 44:
					return 1.0;
				default:
					return 0.0;
			}
		}
		/// <summary>
		/// A missing style reports 0.0, the same as an unlocked cell.
		/// </summary>
		internal static double GetProtect(Cells cells, int row, int column,FormulaCalcRelInfo relInfo)
		{
			Style style = GetStyle(cells, row, column);
			if (style == null)
			{
				return 0.0;
			}
			return style.IsLocked ? 1.0 : 0.0;
		}
		/// <summary>
		/// Classifies the stored value: an absent cell or a null value gives "b", a string gives
		/// "l", and any other value type gives "v".
		/// </summary>
		internal static string GetType(Cells cells, int row, int column,FormulaCalcRelInfo relInfo)
		{
			CellData td = new CellData(column);
			// The CellData built for the column is handed to the accessor, and the result it
			// returns replaces it; a null result means no cell data was found.
			td = cells.Rows.CellsAccessor.ToCellData(row, td, 4);
			if (td == null)
			{
				return "b";
			}
			CellValueType exportValueType = td.GetExportValueType();
			if (exportValueType == CellValueType.IsNull)
			{
				return "b";
			}
			if (exportValueType == CellValueType.IsString)
			{
				return "l";
			}
			return "v";
		}
		/// <summary>
		/// Resolves the cell's XF index through the workbook style pool; callers treat a null
		/// result as "no style".
		/// </summary>
		private static Style GetStyle(Cells cells, int row, int column)
		{
			return cells.Sheets.StylePool.GetRefStyle(cells.GetCellXFIndex(row, column));
		}
		/// <summary>
		/// Builds the format code for a parsed custom pattern: a letter for the kind of format,
		/// usually a precision digit, then "-" for colour and "()" for parentheses where they
		/// apply.
		/// </summary>
		private static string GetFormat(string custom, ICellsFormatter formatter, FormulaCalcRelInfo relInfo)
		{
			switch (formatter.NumberPatternType)
			{
				// Number patterns take their parentheses flag from the parsed pattern info, while
				// the other kinds rescan the pattern text with HasParenthesis.
				case NumberPatternType.Number:
					StringBuilder sb = new StringBuilder(10);
					AbstractNumberFormatter nf = (AbstractNumberFormatter)formatter;
					GetNumberFormat(custom, nf,relInfo, sb);
					if (nf.NumberPatternInfo.HasParenthesis)
					{
						sb.Append("()");
					}
					return sb.ToString();
				// For example, a scientific pattern with precision 2 gives "S2", or "S2()" when
				// the pattern contains an unescaped or backslash-escaped '('.
				case NumberPatternType.Scientific:
					string text = "S" + PalFormatter.IntToStr(((CellsScientificFormatter)formatter).NumberPatternInfo.Precision);
					if (HasParenthesis(custom))
					{
						return text + "()";
					}
					return text;
				case NumberPatternType.Fraction:
					if (HasParenthesis(custom))
					{
						return "G()";
					}
					return "G";
				case NumberPatternType.DateTime:
					string text2 = GetDateFormat((AbstractDateFormatter)formatter,relInfo);
					if (HasParenthesis(custom))
					{
						return text2 + "()";
					}
					return text2;
				// Only the first two sections are examined, and only when they split on zero: the
				// first tests greater than, or greater-or-equal to, 0, and the second has no
				// operator or tests less than 0. Any other shape formats the first section alone.
				case NumberPatternType.Conditional:
					{
						FormatterCombination formatterCombination = (FormatterCombination)formatter;
						FormatSpecifiedCondition[] conditions = formatterCombination.Conditions;
						ICellsFormatter[] formatters = formatterCombination.Formatters;
						if (conditions.Length >= 2 && NumberHelper.IsZero(conditions[0].Operand) && NumberHelper.IsZero(conditions[1].Operand) && (conditions[0].Operator == OperatorType.GreaterThan || conditions[0].Operator == OperatorType.GreaterOrEqual) && (conditions[1].Operator == OperatorType.None || conditions[1].Operator == OperatorType.LessThan))
						{
							StringBuilder stringBuilder = new StringBuilder(10);
							ICellsFormatter cellsFormatter = formatters[0];
							ICellsFormatter cellsFormatter2 = formatters[1];
							// The first section supplies the code if it is numeric, otherwise the
							// second. For instance, a first section with thousands grouping and
							// precision 2, plus a coloured second section, gives ",2" then "-",
							// that is ",2-".
							if (cellsFormatter.NumberPatternType == NumberPatternType.Number)
							{
								GetNumberFormat(cellsFormatter.FormatterParams.Pattern, (AbstractNumberFormatter)cellsFormatter,relInfo, stringBuilder);
							}
							else if (cellsFormatter2.NumberPatternType == NumberPatternType.Number)
							{
								GetNumberFormat(cellsFormatter2.FormatterParams.Pattern, (AbstractNumberFormatter)cellsFormatter2, relInfo, stringBuilder);
							}
							else
							{
								// When both leading sections are text made only of static content
								// with size below 1, the result is "H", provided any further
								// sections are text of the same kind. Otherwise the code falls
								// through to the recursive call on the first section.
								if (cellsFormatter.NumberPatternType == NumberPatternType.Text && cellsFormatter2.NumberPatternType == NumberPatternType.Text)
								{
									CellsTextFormatter cellsTextFormatter = (CellsTextFormatter)cellsFormatter;
									CellsTextFormatter cellsTextFormatter2 = (CellsTextFormatter)cellsFormatter2;
									if (cellsTextFormatter.StaticContentOnly && cellsTextFormatter2.StaticContentOnly && cellsTextFormatter.StaticContentSize < 1 && cellsTextFormatter2.StaticContentSize < 1)
									{
										if (formatters.Length < 3)
										{
											return "H";
										}

										bool flag = true;
										for (int j = 2; j < formatters.Length; j++)
										{
											ICellsFormatter cellsFormatter3 = formatters[j];
											if (cellsFormatter3.NumberPatternType != NumberPatternType.Text || !((CellsTextFormatter)cellsFormatter3).StaticContentOnly || ((CellsTextFormatter)cellsFormatter3).StaticContentSize > 0)
											{
												flag = false;
												break;
											}
										}
										if (flag)
										{
											return "H";
										}
									}
								}
								stringBuilder.Append(GetFormat(cellsFormatter.FormatterParams.Pattern, cellsFormatter, relInfo));
							}
							// The colour marker follows the format letters and digits, and the
							// parentheses marker comes last, so the order in the built string
							// matters.
							if (cellsFormatter.FormatterParams.HasColor || cellsFormatter2.FormatterParams.HasColor)
							{
								stringBuilder.Append('-');
							}
							if (cellsFormatter.NumberPatternType == NumberPatternType.Number)
							{
								if (((AbstractNumberFormatter)cellsFormatter).NumberPatternInfo.HasParenthesis)
								{
									stringBuilder.Append("()");
								}
							}
							else if (HasParenthesis(cellsFormatter.FormatterParams.Pattern))
							{
								stringBuilder.Append("()");
							}
							return stringBuilder.ToString();
						}
						// Recursion here passes the section's own pattern, so its parentheses test
						// looks at that section's text only.
						ICellsFormatter cellsFormatter4 = formatters[0];
						return GetFormat(cellsFormatter4.FormatterParams.Pattern, cellsFormatter4, relInfo);
					}
				// A general pattern defers to its header formatter if present, else its tail
				// formatter, else reports "G".
				case NumberPatternType.General:
					CellsGeneralFormatter cellsGeneralFormatter = (CellsGeneralFormatter)formatter;
					if (cellsGeneralFormatter.HeaderFormatter != null)
					{
						return GetFormat(custom, cellsGeneralFormatter.HeaderFormatter, relInfo);
					}
					if (cellsGeneralFormatter.TailFormatter != null)
					{
						return GetFormat(custom, cellsGeneralFormatter.TailFormatter, relInfo);
					}
					return "G";
				default:
					return "G";
			}
		}
		/// <summary>
		/// Returns true at the first '(' found, including one escaped by a backslash. A null
		/// pattern returns false, and so does a trailing lone backslash, which ends the scan.
		/// </summary>
		private static bool HasParenthesis(string custom)
		{
			if (custom != null)
			{
				char[] array = custom.ToCharArray();
				int i = 0;
				while (i < array.Length)
				{
					if (array[i] == '(')
					{
						return true;
					}
					if (array[i] == '\\')
					{
						i++;
						if (i >= array.Length)
						{
							break;
						}
						if (array[i] == '(')
						{
							return true;
						}
						i++;
					}
					else
					{
						// Every non-'(' and non-backslash character moves the index to the
						// position ToNextPatternField returns, so characters it steps over are
						// never tested for '('.
						i = AbstractCellsFormatter.ToNextPatternField(array, i, array.Length);
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Maps the date and time fields present in the pattern to a date code, testing
		/// year-bearing patterns first, then month-and-day, then AM/PM, then hour-and-minute.
		/// </summary>
		private static string GetDateFormat(AbstractDateFormatter df,FormulaCalcRelInfo relInfo)
		{
			if (df.HasField(DateTimeFieldType.Year) || df.HasField(DateTimeFieldType.G))
			{
				if (df.HasField(DateTimeFieldType.Day))
				{
					// With year and day present, the field order decides the code. Year-month-day
					// counts as "D1" only when the locale's own order is also year-month-day, and
					// it gives "G" otherwise.
					switch (df.GetYMDOrder())
					{
						case YMDOrder.dmy:
							return "D1";
						case YMDOrder.ymd:
							if (relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.YMDOrder == YMDOrder.ymd)
							{
								return "D1";
							}
							return "G";
						case YMDOrder.mdy:
							if (df.HasField(DateTimeFieldType.WeekDay))
							{
								return "D2";
							}
							return "D4";
						default:
							return "G";
					}
				}
				// Year without day: "D1" when a weekday field is present, otherwise "D3".
				if (df.HasField(DateTimeFieldType.WeekDay))
				{
					return "D1";
				}
				return "D3";
			}
			if (df.HasField(DateTimeFieldType.Month) && df.HasField(DateTimeFieldType.Day))
			{
				if (df.HasField(DateTimeFieldType.MonthText))
				{
					return "D2";
				}
				return "D5";
			}
			// An AM/PM field is checked before plain hour and minute, so a 12-hour time never
			// reaches the "D8"/"D9" branch.
			if (df.HasField(DateTimeFieldType.AmPm))
			{
				if (df.HasField(DateTimeFieldType.Second))
				{
					return "D6";
				}
				return "D7";
			}
			if (df.HasField(DateTimeFieldType.Hour) && df.HasField(DateTimeFieldType.Minute))
			{
				if (df.HasField(DateTimeFieldType.Second))
				{
					return "D8";
				}
				return "D9";
			}
			return "G";
		}
		/// <summary>
		/// Appends a currency code when the pattern uses the culture's currency symbol outside
		/// brackets and quotes; otherwise it appends a percent, grouped or fixed code. Precision is
		/// appended in every case.
		/// </summary>
		private static void GetNumberFormat(string custom, AbstractNumberFormatter nf,FormulaCalcRelInfo relInfo, StringBuilder sb)
		{
			// The full currency symbol must occur somewhere in the pattern before the character
			// scan runs; the scan itself compares only the symbol's first character.
			int num = custom.IndexOf(relInfo.Cache.FormatRelInfo.CultureInfo.NumberFormat.CurrencySymbol);
			if (num > -1)
			{
				char c = relInfo.Cache.FormatRelInfo.CultureInfo.NumberFormat.CurrencySymbol[0];
				char[] array = custom.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					switch (array[i])
					{
						// Skips a bracketed section up to its closing ']', which the outer loop's
						// increment then steps past, so symbols inside brackets do not count.
						case '[':
							i++;
							for (; i < array.Length; i++)
							{
								if (array[i] == ']')
								{
									break;
								}
							}
							break;
						case '"':
						case '\'':
							// A one-character quoted literal equal to the symbol's first character
							// still counts as currency. For example, with symbol "$", the quoted
							// literal "$" gives "C" plus the precision.
							if (i < array.Length - 2 && array[i + 2] == array[i] && array[i + 1] == c)
							{
								sb.Append('C');
								sb.Append(PalFormatter.IntToStr(nf.NumberPatternInfo.Precision));
								return;
							}
							char c2 = array[i];
							i++;
							while (i < array.Length)
							{
								if (array[i] == c2)
								{
									break;
								}
								i++;
							}
							break;
						default:
							if (array[i] != c)
							{
								continue;
							}
							sb.Append('C');
							sb.Append(PalFormatter.IntToStr(nf.NumberPatternInfo.Precision));
							return;
					}
				}
			}
			// The coefficient counts as percent only if its rounded log10 is not a multiple of 3.
			// For example, 100 gives log10 2 and "P", while 1000 gives 3 and falls through to the
			// grouping test.
			if (nf.NumberPatternInfo.Coefficient != 1.0 && (int)Math.Round(Math.Log10(nf.NumberPatternInfo.Coefficient)) % 3 != 0)
			{
				sb.Append('P');
			}
			else if (nf.NumberPatternInfo.HasThousandGroup)
			{
				sb.Append(',');
			}
			else
			{
				sb.Append('F');
			}
			// Precision follows the letter, so grouped precision 0 gives ",0" and ungrouped
			// precision 2 gives "F2".
			sb.Append(PalFormatter.IntToStr(nf.NumberPatternInfo.Precision));
		}
	}
}
