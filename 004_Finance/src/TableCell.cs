/*
 * Holds one column's settings in a worksheet: a width in digit units, blank and hidden flags, a
 * format byte, and an index into the sheet collection's cell list, where -1 and 15 both mean the
 * default cell. Width converts to and from pixels using the collection's maximum digit width and
 * padding. MergeInto applies a Cell2's formatting to the column and to the cells of its rows.
 */
using System;
using System.Collections;

internal sealed class TableCell
{
	private Worksheet2 worksheet;

	private short columnIndex;

	internal double Width;

	private byte formatIndex;

	private bool blank;

	private bool hidden;

	private int cellIndex = -1;

	internal TableCell(short A_0, Worksheet2 A_1, double A_2)
	{
		columnIndex = A_0;
		worksheet = A_1;
		Width = A_2;
	}

	public int GetColumnIndex()
	{
		return columnIndex;
	}

	internal void SetColumnIndex(int A_0)
	{
		columnIndex = (short)A_0;
	}

	public double GetWidth()
	{
		return Width;
	}

	public void SetWidth(double A_0)
	{
		// Widths below double.Epsilon, zero and negatives included, mark the column blank and keep
		// the old width.
		if (A_0 < double.Epsilon)
		{
			blank = true;
			return;
		}
		Width = A_0;
		blank = false;
	}

	internal int GetPixelWidth()
	{
		double num = Width;
		if (num > 1.0)
		{
			// Above one unit, the width times the digit width is rounded, plus padding of digit
			// width × factor / 256, also rounded. With width 8.43, digit 7 and factor 1280, that
			// is 59 + 35 = 94.
			int num2 = (int)(num * (double)worksheet.Sheets().GetMaxDigitWidth() + 0.5);
			int num3 = (int)(worksheet.Sheets().GetMaxDigitWidth() * worksheet.Sheets().GetPaddingFactor() / 256.0 + 0.5);
			return num2 + num3;
		}
		// At one unit or less, the whole digit-plus-padding width is scaled, so 0.5 with the same
		// numbers gives 21.
		return (int)(num * (double)(worksheet.Sheets().GetMaxDigitWidth() + (int)((double)(int)((double)worksheet.Sheets().GetMaxDigitWidth() * (double)worksheet.Sheets().GetPaddingFactor() / 256.0 + 0.5))) + 0.5);
	}

	internal void SetPixelWidth(int A_0)
	{
		int num = worksheet.Sheets().GetMaxDigitWidth();
		int num2 = worksheet.Sheets().GetPaddingFactor();
		int num3 = worksheet.Sheets().GetPadding();
		int num4 = A_0;
		// Below one digit-plus-padding width, the width is the plain fraction. With digit 7 and
		// padding 5, 6 px gives 0.5.
		if (num4 < num + num3)
		{
			double num5 = (double)num4 / (double)(num + num3);
			Width = num5;
		}
		else
		{
			// Otherwise the rounded padding is removed, the rest divided by the digit width and
			// rounded to hundredths. 94 px gives 59 × 100 / 7 = 842.86, rounded to 843, then 8.43.
			double num6 = (int)(((double)num4 - (double)(int)((double)num * (double)num2 / 256.0 + 0.5)) * 100.0 / (double)num + 0.5) / 100.0;
			Width = num6;
		}
	}

	internal byte GetFormatIndex()
	{
		return formatIndex;
	}

	internal void SetFormatIndex(byte A_0)
	{
		formatIndex = A_0;
	}

	internal int GetCellIndex()
	{
		return cellIndex;
	}

	internal void SetCellIndex(int A_0)
	{
		cellIndex = A_0;
	}

	public bool IsBlank()
	{
		return blank;
	}

	public void SetBlank(bool A_0)
	{
		blank = A_0;
		// Unblanking a zero width takes the table's default column width.
		if (!A_0 && Width == 0.0)
		{
			Width = worksheet.CellTable().GetColumnWidth();
		}
	}

	internal bool IsEquivalentTo(TableCell A_0)
	{
		if (formatIndex != A_0.formatIndex || cellIndex != A_0.cellIndex || blank != A_0.blank || hidden != A_0.hidden)
		{
			return false;
		}
		// Widths must match within double.Epsilon, which is close to exact equality.
		if (Math.Abs(Width - A_0.Width) <= double.Epsilon)
		{
			return true;
		}
		return false;
	}

	internal bool HasCell()
	{
		// True only for an explicit format, since -1 and 15 both mean the default.
		if (cellIndex != -1)
		{
			return cellIndex != 15;
		}
		return false;
	}

	internal bool IsSameFormatAs(TableCell A_0)
	{
		if (A_0 == null)
		{
			// Against a null column, this one matches only when it uses the default format.
			if (cellIndex != -1)
			{
				return cellIndex == 15;
			}
			return true;
		}
		return GetCell().Equals(A_0.GetCell());
	}

	public void MergeInto(Cell2 A_0, FlagSet2 A_1)
	{
		Worksheet cellTable = worksheet.CellTable();
		SegmentList rows = worksheet.CellTable().GetCells();
		rows.ResetCursor();
		// With GetOption01 set, the Cell2 becomes the column format. Each cell in the column
		// chains to it, and rows with a custom style get such a cell created first.
		if (A_1.GetOption01())
		{
			SetCell(A_0);
			for (int i = 0; i < cellTable.GetCells().Count; i++)
			{
				SheetRow row = cellTable.GetCells().GetEntry(i);
				Cell cell = row.FindCell(columnIndex);
				if (cell != null)
				{
					cell.SetChainIndex(cellIndex);
				}
				else if (row.HasCustomStyle())
				{
					cell = row.EnsureCell(columnIndex);
					cell.SetChainIndex(cellIndex);
				}
			}
			return;
		}
		// Otherwise each cell gets its own formula copy with the chosen formatting. Cells with the
		// same ResolveSheetIndex reuse the first one's chain index, so each source format is
		// copied once.
		Hashtable hashtable = new Hashtable();
		for (int num = 0; num < cellTable.GetCells().Count; num++)
		{
			SheetRow row2 = cellTable.GetCells().GetEntry(num);
			Cell cell2 = row2.FindCell(columnIndex);
			if (cell2 == null && row2.HasCustomStyle())
			{
				cell2 = row2.EnsureCell(columnIndex);
			}
			if (cell2 == null)
			{
				continue;
			}
			int num2 = cell2.ResolveSheetIndex();
			if (hashtable[num2] != null)
			{
				cell2.SetChainIndex((int)hashtable[num2]);
				continue;
			}
			Cell2 formula = cell2.CreateFormula();
			NumericText.CopyFormatting(A_0, formula, A_1);
			cell2.AttachFormula(formula);
			hashtable.Add(num2, cell2.GetChainIndex());
		}
		Cell2 newCell = CreateNewCell();
		NumericText.CopyFormatting(A_0, newCell, A_1);
		SetCell(newCell);
	}

	public Cell2 CreateNewCell()
	{
		Cell2 cell = new Cell2(worksheet.Sheets());
		// -1 and 15 both link the new cell to entry 15.
		if (cellIndex == -1 || cellIndex == 15)
		{
			cell.LinkToWorksheet(worksheet.Sheets(), 15);
		}
		else
		{
			cell.LinkToWorksheet(worksheet.Sheets(), cellIndex);
		}
		return cell;
	}

	internal void SetCell(Cell2 A_0)
	{
		cellIndex = worksheet.Sheets().AddCell(A_0);
	}

	internal Cell2 GetCell()
	{
		if (cellIndex == -1 || cellIndex == 15)
		{
			return worksheet.Sheets().GetDefaultCell();
		}
		return worksheet.Sheets().GetCellList()[cellIndex];
	}

	internal bool IsHidden()
	{
		return hidden;
	}

	internal void SetHidden(bool A_0)
	{
		hidden = A_0;
	}
}
