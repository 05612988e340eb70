/*
 * Holds one data validation rule as strings and flags, and writes it onto an
 * Aspose.Cells.Validation. ApplyTo copies the prompt text and the alert style, then calls
 * ApplyType. ApplyType reads the function name at the start of Formula to pick the validation
 * type, and passes the operands to cimk. List formulas go through ApplyList, which rewrites a
 * sheet-qualified area against the target's own sheet. IsSameAs compares the settings that affect
 * behaviour and leaves out Label, Comment, ImageKey and ExtraData.
 */
using Aspose.Cells;

internal sealed class DataValidationRule
{
	internal string Label;

	internal string Formula;

	internal string Comment;

	internal bool IgnoreBlank;

	internal string InputTitle;

	internal string InputMessage;

	internal bool ShowInput;

	internal string ErrorTitle;

	internal string ErrorMessage;

	internal bool ShowError;

	internal string AlertLevel;

	internal string ImageKey;

	internal MergedRowRanges ExtraData;

	internal DataValidationRule()
	{
		// IgnoreBlank is the only setting that starts as true; the other flags start false and the
		// strings start null.
		ExtraData = new MergedRowRanges(4);
		IgnoreBlank = true;
	}

	internal bool IsSameAs(DataValidationRule src)
	{
		// Two rules that differ only in Label, Comment, ImageKey or ExtraData count as the same
		// rule.
		if (Formula == src.Formula && IgnoreBlank == src.IgnoreBlank && InputTitle == src.InputTitle && InputMessage == src.InputMessage && ShowInput == src.ShowInput && ErrorTitle == src.ErrorTitle && ErrorMessage == src.ErrorMessage && ShowError == src.ShowError && AlertLevel == src.AlertLevel)
		{
			return true;
		}
		return false;
	}

	internal void ApplyTo(Aspose.Cells.Validation target, SheetContext2 ctx)
	{
		target.cils = ExtraData;
		target.IgnoreBlank = IgnoreBlank;
		target.ShowInput = ShowInput;
		target.cimg = ImageKey;
		// The input title and message are written only when ShowInput is true; otherwise the
		// target keeps the values it already had.
		if (ShowInput)
		{
			target.InputTitle = InputTitle;
			target.InputMessage = InputMessage;
		}
		target.ShowError = ShowError;
		if (ShowError)
		{
			target.ErrorTitle = ErrorTitle;
			target.ErrorMessage = ErrorMessage;
			string level = AlertLevel;
			// An AlertLevel that matches none of the three strings, null included, falls back to
			// Information, the same style as the third match.
			if (level == StringTable.xjd(-301363937))
			{
				target.AlertStyle = ValidationAlertType.Stop;
			}
			else if (level == StringTable.xjd(-301363948))
			{
				target.AlertStyle = ValidationAlertType.Warning;
			}
			else if (level == StringTable.xjd(-301363962))
			{
				target.AlertStyle = ValidationAlertType.Information;
			}
			else
			{
				target.AlertStyle = ValidationAlertType.Information;
			}
		}
		// The type and operands are applied last, whatever the ShowInput and ShowError settings
		// are.
		ApplyType(target, ctx);
	}

	private void ApplyType(Aspose.Cells.Validation target, SheetContext2 ctx)
	{
		// A missing formula, or one with no '(', leaves the cell accepting any value.
		if (string.IsNullOrEmpty(Formula))
		{
			target.Type = ValidationType.AnyValue;
			return;
		}
		int open = Formula.IndexOf('(');
		if (open == -1)
		{
			target.Type = ValidationType.AnyValue;
			return;
		}
		string[] values = new string[2];
		string prefix = null;
		// An optional prefix is skipped before the function name is read. For example, with a
		// 3-character prefix and '(' at index 10, the name is characters 3 through 9.
		if (Formula.StartsWith(StringTable.xjd(-301320571)))
		{
			prefix = StringTable.xjd(-301320571);
		}
		else if (Formula.StartsWith(StringTable.xjd(-301320557)))
		{
			prefix = StringTable.xjd(-301320557);
		}
		string functionName = ((prefix != null) ? Formula.Substring(prefix.Length, open - prefix.Length) : Formula.Substring(0, open));
		string operand = Formula;
		// The Time, Date, WholeNumber and Decimal branches only set the type and the operand here;
		// the comparison operator is parsed by the shared code at the end.
		if (functionName == StringTable.xjd(-301331482))
		{
			target.Type = ValidationType.Time;
			operand = GetOperand();
		}
		else if (functionName == StringTable.xjd(-301331517))
		{
			target.Type = ValidationType.Date;
			operand = GetOperand();
		}
		else if (functionName == StringTable.xjd(-301331672))
		{
			target.Type = ValidationType.WholeNumber;
			operand = GetOperand();
		}
		else if (functionName == StringTable.xjd(-301331699))
		{
			target.Type = ValidationType.Decimal;
			operand = GetOperand();
		}
		else if (functionName == StringTable.xjd(-301331616))
		{
			target.Type = ValidationType.TextLength;
			// This text-length form reuses open to hold the first ')' and takes the trimmed text
			// after it as the operand.
			open = Formula.IndexOf(')');
			operand = Formula.Substring(open + 1).Trim();
		}
		else if (functionName == StringTable.xjd(-301331647) || functionName == StringTable.xjd(-301332321))
		{
			// The between form fills both bounds from the text after the '(' and returns early, so
			// the shared operator parsing below does not run.
			iwa.bqix(operand, open, values);
			target.Type = ValidationType.TextLength;
			target.Operator = ((functionName == StringTable.xjd(-301331647)) ? OperatorType.Between : OperatorType.NotBetween);
			target.cimk(values[0], values[1], ctx.asmc.ahzv);
			return;
		}
		else if (functionName == StringTable.xjd(-301332247))
		{
			target.Type = ValidationType.List;
			ApplyList(target, open, ctx);
			return;
		}
		else if (functionName == StringTable.xjd(-301332277))
		{
			// Drops the first '(' and the last character. For example, with open at 5 and a length
			// of 12, this is Substring(6, 5), which is characters 6 through 10.
			operand = Formula.Substring(open + 1, Formula.Length - open - 2);
			target.Type = ValidationType.Custom;
			target.cimk(StringTable.xjd(-301352423) + operand, null, ctx.asmc.ahzv);
			return;
		}
		// Every branch that does not return reaches this point: bqix works out the operator and
		// fills values[0] and values[1] from operand.
		target.Operator = iwa.bqix(operand, values);
		target.cimk(values[0], values[1], ctx.asmc.ahzv);
	}

	private void ApplyList(Aspose.Cells.Validation target, int idx, SheetContext2 ctx)
	{
		// Takes the trimmed text between the first '(' and the formula's last character.
		string text = Formula.Substring(idx + 1, Formula.Length - idx - 2).Trim();
		if (text.StartsWith(StringTable.xjd(-301393983)))
		{
			// Removes the first and last characters, then looks for a '.' that separates a sheet
			// name from an area.
			text = text.Substring(1, text.Length - 2);
			int dot = text.IndexOf('.');
			if (dot != -1)
			{
				// A leading '$' is not part of the sheet name. For example, "$S.A1" gives dot 2,
				// sheet "S" and area "A1".
				string sheetName = ((text[0] == '$') ? text.Substring(1, dot - 1) : text.Substring(0, dot));
				string area = text.Substring(dot + 1);
				area = area.Replace(StringTable.xjd(-301332419), StringTable.xjd(-301351153));
				// An area on the validation's own sheet gets only a prefix; an area on another
				// sheet is written with its sheet name.
				area = ((sheetName == target.cilv.cimr().Name) ? (StringTable.xjd(-301352423) + area) : (StringTable.xjd(-301257183) + sheetName + StringTable.xjd(-301352303) + area));
				target.cimk(area, null, ctx.asmc.ahzv);
				return;
			}
			// Text with no '.' is passed on unchanged after its first and last characters are
			// removed.
			target.cimk(text, null, ctx.asmc.ahzv);
			return;
		}
		// An inline list has a substring replaced and a prefix added before it is handed to cimk.
		text = text.Replace(StringTable.xjd(-301332428), StringTable.xjd(-301353964));
		target.cimk(StringTable.xjd(-301352423) + text, null, ctx.asmc.ahzv);
	}

	private string GetOperand()
	{
		// The operand starts four characters after the start of the marker. If the marker is
		// missing, IndexOf gives -1 and the substring starts at index 3.
		int num = Formula.IndexOf(StringTable.xjd(-301332446));
		return Formula.Substring(num + 4).Trim();
	}
}
