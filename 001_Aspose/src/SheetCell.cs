/*
 * Cell subclass whose setters write straight into its CellRecord4. It reuses one CellText object
 * for every string value and rejects ranges larger than one cell and merges. GetStyle resolves the
 * style index through the cell, then the row, then the column.
 */
using System;
using System.Diagnostics;
using Aspose.Cells;

internal sealed class SheetCell : Cell
{
	internal SheetCell(Row row, int index, CellRecord4 record, WorksheetCollection worksheets) : base(row, index, record, false)
	{
		this.worksheets = worksheets;
		// The same CellText object is handed to each record that gets text. Later SetText calls
		// therefore change the text seen by every record holding it.
		this.cellText = new CellText(string.Empty, 1);
		this.cellText.Extra = -1;
	}

	internal override bool IsStyled()
	{
		return true;
	}

	internal override void SetTextStyled(string text, CellRecord4 target)
	{
		this.cellText.Text = text;
		target.ValueType = ValueKind5.String;
		target.Value = this.cellText;
	}

	internal override void SetText(string text)
	{
		this.cellText.Text = text;
		this.cellRecord.ValueType = ValueKind5.String;
		this.cellRecord.Value = this.cellText;
	}

	internal override bool SetValueTyped(ValueKind5 kind, object value, bool flag)
	{
		this.cellRecord.ValueType = kind;
		this.cellRecord.Value = value;
		return true;
	}

	internal override void SetSourceCell(CellRecord4 source, int options, bool flag)
	{
		// Assigning the record to itself is skipped.
		if (source != this.cellRecord)
		{
			this.cellRecord.Assign(source, options);
		}
	}

	internal override void SetFormatIndex(int index)
	{
		this.cellRecord.StyleIndex = index;
	}

	internal void ApplyFormat(int index)
	{
		this.cellRecord.Assign(index);
	}

	internal override void SetStyle(Style style, bool flag)
	{
		if (style == null)
		{
			// A null style resets the index through SetStyleIndex(-1).
			this.SetStyleIndex(-1);
			return;
		}
		this.cellRecord.StyleIndex = this.worksheets.GetStylePool().IndexOf(style);
	}

	internal override Style GetStyle(bool includeBorders)
	{
		Style style = new Style(this.worksheets);
		int num = this.cellRecord.StyleIndex;
		// The fallback order is cell, then row, then column. Example: a cell index of -1 with a
		// row result of 15 and a column result of -1 ends at 15.
		if (num < 0)
		{
			num = Aspose.Cells.Row.ToStyleIndex(this.ownerRow.RawStyleIndex);
			if (num == 15)
			{
				num = this.ownerCells.ColumnTable.GetStyleIndex(this.cellRecord.ColumnIndex);
				if (num < 0)
				{
					num = 15;
				}
			}
		}
		// Returns a copy, so edits made by the caller do not change the pooled style.
		style.CopyFrom(this.worksheets.GetStylePool().GetStyle(num), null);
		return style;
	}

	internal override bool ClearValue()
	{
		this.cellRecord.ValueType = ValueKind5.None;
		this.cellRecord.Value = null;
		return true;
	}

	internal override void SetFormula(FormulaCell formula)
	{
		this.cellRecord.ValueType = ValueKind5.Formula;
		this.cellRecord.Value = formula;
	}

	internal override void ValidateRange(int rows, int columns)
	{
		// Only a single cell (1×1) is allowed.
		if (rows > 1 || columns > 1)
		{
			throw new CellsException(ExceptionType.Limitation, StringTable.GetString(-301283239));
		}
	}

	internal override void RejectMerge()
	{
		throw new CellsException(ExceptionType.Limitation, StringTable.GetString(-301282837));
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private WorksheetCollection worksheets;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private CellText cellText;
}
