/*
 * Turns a criteria value into an operator code and a comparison value. A leading <, <=, <>, >, >=
 * or = in a string sets Oper, and the rest is parsed as a number or date when possible.
 * FilterOperatorType and OpCode translate the same codes, 9 to 14, and treat any other code as
 * equal.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
	internal class FormulaCriteria
	{
		internal byte Oper;

		/// <summary>
		/// Comparison operand after the operator is stripped. Numbers and dates become numeric,
		/// dates as serial values, and other text stays a string.
		/// </summary>
		internal object Value;

		/// <summary>
		/// Set alongside Value; every assignment in the shown code gives both the same value.
		/// </summary>
		internal object NumberValue;

		internal FilterOperatorType FilterOperatorType
		{
			get
			{
				switch (Oper)
				{
				case 11:
					return FilterOperatorType.Equal;
				case 12:
					return FilterOperatorType.GreaterOrEqual;
				case 13:
					return FilterOperatorType.GreaterThan;
				case 10:
					return FilterOperatorType.LessOrEqual;
				case 9:
					return FilterOperatorType.LessThan;
				case 14:
					return FilterOperatorType.NotEqual;
				default:
					return FilterOperatorType.Equal;
				}
			}
		}

		internal string OpCode
		{
			get
			{
				switch (Oper)
				{
				case 11:
					return "=";
				case 12:
					return ">=";
				case 13:
					return ">";
				case 10:
					return "<=";
				case 9:
					return "<";
				case 14:
					return "<>";
				default:
					return "=";
				}
			}
		}

		/// <summary>
		/// For a jagged array with isArray set, builds a grid as wide as the first non-null row. Null rows
		/// are filled with one shared criteria made from null. Without isArray, only the top-left
		/// element is used.
		/// </summary>
		internal static object CreateCriteria(object criteria, WorkbookSettings settings, bool isArray)
		{
			if (criteria is object[][] array)
			{
				FormulaCriteria formulaCriteria = new FormulaCriteria(null, settings);
				if (isArray)
				{
					object[][] array2 = new object[array.Length][];
					// Every row is cut to the width of the first non-null row; an empty or
					// all-null array gives zero-width rows.
					object[] firstRow = Array.Find(array, r => r != null);
					int num = (firstRow != null) ? firstRow.Length : 0;
					for (int i = 0; i < array.Length; i++)
					{
						array2[i] = new object[num];
						if (array[i] == null)
						{
							for (int j = 0; j < num; j++)
							{
								array2[i][j] = formulaCriteria;
							}
							continue;
						}
						for (int k = 0; k < num; k++)
						{
							array2[i][k] = new FormulaCriteria(array[i][k], settings);
						}
					}
					return array2;
				}
				criteria = array[0][0];
			}
			return new FormulaCriteria(criteria, settings);
		}

		internal FormulaCriteria(object criteria, WorkbookSettings settings)
		{
			Init(criteria, settings);
		}

		private void Init(object criteria, WorkbookSettings settings)
		{
			// Non-string and empty-string criteria keep Oper 11 and their original value.
			Oper = 11;
			Value = criteria;
			NumberValue = criteria;
			if (criteria == null || !(criteria is string text))
			{
				return;
			}
			if (text.Length <= 0)
			{
				return;
			}
			// Two-character operators are checked before one-character ones, so "<=5" gives Oper
			// 10 with "5" and "<5" gives 9 with "5".
			switch (text[0])
			{
			case '<':
				if (text.Length > 1)
				{
					switch (text[1])
					{
					case '>':
						Oper = 14;
						text = text.Substring(2);
						break;
					case '=':
						Oper = 10;
						text = text.Substring(2);
						break;
					default:
						Oper = 9;
						text = text.Substring(1);
						break;
					}
				}
				else
				{
					Oper = 9;
					text = text.Substring(1);
				}
				// An operator with nothing after it, such as ">=", leaves Value null.
				if (text.Length <= 0)
				{
					text = null;
				}
				break;
			case '>':
				if (text.Length > 1)
				{
					switch (text[1])
					{
					case '=':
						Oper = 12;
						text = text.Substring(2);
						break;
					default:
						Oper = 13;
						text = text.Substring(1);
						break;
					}
				}
				else
				{
					Oper = 13;
					text = text.Substring(1);
				}
				if (text.Length <= 0)
				{
					text = null;
				}
				break;
			case '=':
				Oper = 11;
				text = text.Substring(1);
				if (text.Length <= 0)
				{
					text = null;
				}
				break;
			// Text without an operator is compared for equality as a whole, so "abc" stays "abc".
			default:
				Oper = 11;
				break;
			}
			Value = text;
			NumberValue = text;
			if (text != null)
			{
				// Parsing uses the workbook's format settings, so "<>5" ends as Oper 14 with the
				// parsed numeric 5 as Value.
				Aspose.Cells.Format.ParsedInfo parsedInfo = FormattingHelper.Parse(text, settings.FormatRelInfo);
				if (parsedInfo != null)
				{
					switch (parsedInfo.ValueType)
					{
					case CellValueType.IsDateTime:
						// Dates become serial doubles, using the 1904 base when settings.Date1904
						// is set.
						Value = CellsHelper.GetDoubleFromDateTime((DateTime)parsedInfo.Value, settings.Date1904);
						NumberValue = Value;
						break;
					case CellValueType.IsNumeric:
						Value = parsedInfo.Value;
						NumberValue = parsedInfo.Value;
						break;
					}
				}
			}
		}
	}
}
