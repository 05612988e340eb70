/*
 * Holds one conditional-format group, a list of rules plus the cell areas they cover, and turns it
 * into worksheet conditional formatting. WriteToWorksheet adds one FormatCondition per rule and
 * fills in its operator, formulas and differential style. Cell-value rules pass through
 * ParseOperator, which recognises a between form, a not-between form and a comparison form and
 * hands the comparison form to ParseOperand. SplitArguments and ParseOperand write their operands
 * into a caller-supplied array of two strings.
 */
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class FormatConditionSet
{
	internal List<FormatConditionRule> Rules;

	internal MergedRowRanges Areas;

	internal FormatConditionSet()
	{
		Rules = new List<FormatConditionRule>();
		// Areas starts with room for four areas.
		Areas = new MergedRowRanges(4);
	}

	/// <summary>
	/// Appends deep copies of the other set's rules and areas; anything already held here is kept.
	/// </summary>
	internal void CopyFrom(FormatConditionSet c)
	{
		foreach (FormatConditionRule cfRule2 in c.Rules)
		{
			FormatConditionRule cfRule = new FormatConditionRule();
			cfRule.CopyFrom(cfRule2);
			Rules.Add(cfRule);
		}
		foreach (CellArea Area in c.Areas)
		{
			CellArea area = CellArea.CreateCellArea(Area);
			Areas.AddArea(area);
		}
	}

	/// <summary>
	/// Compares only the rules, in order and pairwise; the areas are ignored.
	/// </summary>
	internal bool HasSameRules(FormatConditionSet c)
	{
		if (Rules.Count == c.Rules.Count)
		{
			for (int i = 0; i < Rules.Count; i++)
			{
				FormatConditionRule cFRule = Rules[i];
				FormatConditionRule other = c.Rules[i];
				if (!cFRule.MemberEqual(other))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	internal void WriteToWorksheet(WorkbookContext2 context, Worksheet ws)
	{
		int index = ws.ConditionalFormattings.Add();
		FormatConditionCollection conditionalFormattingCollection = ws.ConditionalFormattings[index];
		// The collection receives this set's area object itself rather than a copy.
		conditionalFormattingCollection.mCFInfo = Areas;
		foreach (FormatConditionRule cfRule3 in Rules)
		{
			FormatCondition formatCondition = new FormatCondition(conditionalFormattingCollection);
			conditionalFormattingCollection.AddCondition(formatCondition);
			formatCondition.Type = cfRule3.Type;
			switch (cfRule3.Type)
			{
			case FormatConditionType.CellValue:
			{
				string[] array = new string[2];
				// ParseOperator fills array[0] and, for the between forms, array[1].
				formatCondition.Operator = ParseOperator(cfRule3.Formula1, array);
				formatCondition.SetFormulas(array[0], array[1], context.odsSaver);
				break;
			}
			case FormatConditionType.Expression:
				formatCondition.SetFormulas(cfRule3.Formula1, null, context.odsSaver);
				break;
			}
			// The style is applied unless the differential format id equals the table string.
			if (!StringHelper.AreEqual(cfRule3.DifferentialFormatId, StringTable.GetString(-301383558)))
			{
				int index2 = context.GetStyleIndex(cfRule3.DifferentialFormatId);
				Style style = context.workbook.Worksheets.GetDxfs().GetItemByIndex(index2);
				formatCondition.Style.Copy(style, null);
				// When the stored style sets a pattern, its foreground colour becomes the
				// condition's background colour.
				if (style.IsModified(StyleModifyFlag.Pattern))
				{
					formatCondition.Style.MemberChanged(StyleModifyFlag.Pattern);
					formatCondition.Style.BackgroundColor = style.ForegroundColor;
				}
			}
		}
	}

	/// <summary>
	/// Applies the same style logic that WriteToWorksheet uses, to a single condition.
	/// </summary>
	internal static void ApplyStyle(FormatCondition rule, string dxfId, WorkbookContext2 context)
	{
		if (!StringHelper.AreEqual(dxfId, StringTable.GetString(-301383558)))
		{
			int index = context.GetStyleIndex(dxfId);
			Style style = context.workbook.Worksheets.GetDxfs().GetItemByIndex(index);
			rule.Style.Copy(style, null);
			if (style.IsModified(StyleModifyFlag.Pattern))
			{
				rule.Style.MemberChanged(StyleModifyFlag.Pattern);
				rule.Style.BackgroundColor = style.ForegroundColor;
			}
		}
	}

	/// <summary>
	/// The index i points at the opening parenthesis. For "x(1,5)" with i=1, the comma is at 3, so
	/// Formulas[0] is "1", and Formulas[1] is "5" because the last character is dropped.
	/// </summary>
	internal static void SplitArguments(string formula1, int i, string[] Formulas)
	{
		int num = DataSourceLoader.IndexOfUnquoted(',', formula1, i + 1);
		if (num == -1)
		{
			Formulas[0] = formula1.Substring(i + 1);
			return;
		}
		Formulas[0] = formula1.Substring(i + 1, num - i - 1);
		Formulas[1] = formula1.Substring(num + 1, formula1.Length - num - 1 - ((i != -1) ? 1 : 0));
	}

	internal static OperatorType ParseOperator(string formula1, string[] Formulas)
	{
		if (string.IsNullOrEmpty(formula1))
		{
			Formulas[0] = string.Empty;
			return OperatorType.Equal;
		}
		// When one of the two table prefixes is present, its first three characters are removed.
		if (formula1.StartsWith(StringTable.GetString(-301320571)) || formula1.StartsWith(StringTable.GetString(-301331907)))
		{
			formula1 = formula1.Substring(3);
		}
		int num = formula1.IndexOf('(');
		if (num != -1)
		{
			string text = formula1.Substring(0, num);
			if (text == StringTable.GetString(-301331838))
			{
				// The name is skipped, so ParseOperand starts right after the parenthesis.
				num++;
			}
			else if (text == StringTable.GetString(-301331925))
			{
				SplitArguments(formula1, num, Formulas);
				return OperatorType.Between;
			}
			else if (text == StringTable.GetString(-301331947))
			{
				SplitArguments(formula1, num, Formulas);
				return OperatorType.NotBetween;
			}
		}
		// If no parenthesis is found, num is -1 and ParseOperand starts at index 0.
		return ParseOperand(formula1, num, Formulas);
	}

	/// <summary>
	/// The index i is the position just before the operand, because it is incremented first. For
	/// "&gt;=5" with i=-1 the result is GreaterOrEqual with operand "5".
	/// </summary>
	internal static OperatorType ParseOperand(string formula1, int i, string[] formulas)
	{
		OperatorType result = OperatorType.Equal;
		i++;
		char c;
		for (c = formula1[i]; c == ' '; c = formula1[i])
		{
			i++;
		}
		switch (c)
		{
		case '>':
			i++;
			if (i < formula1.Length && formula1[i] == '=')
			{
				result = OperatorType.GreaterOrEqual;
				i++;
			}
			else
			{
				result = OperatorType.GreaterThan;
			}
			formulas[0] = formula1.Substring(i);
			break;
		case '<':
			i++;
			if (i < formula1.Length && formula1[i] == '=')
			{
				result = OperatorType.LessOrEqual;
				i++;
			}
			else
			{
				result = OperatorType.LessThan;
			}
			formulas[0] = formula1.Substring(i);
			break;
		case '=':
			result = OperatorType.Equal;
			formulas[0] = formula1.Substring(i + 1);
			break;
		case '!':
			i++;
			if (i < formula1.Length && formula1[i] == '=')
			{
				result = OperatorType.NotEqual;
				i++;
			}
			else
			{
				result = OperatorType.Equal;
				// A lone '!' is kept as part of the operand, which is compared with Equal.
				i--;
			}
			formulas[0] = formula1.Substring(i);
			break;
		default:
			result = OperatorType.Equal;
			// Here the whole string is used, not the text from i onward.
			formulas[0] = formula1;
			break;
		}
		if (formulas[0] != null)
		{
			formulas[0] = formulas[0].Trim();
		}
		return result;
	}
}
