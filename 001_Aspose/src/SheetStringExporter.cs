/*
 * Walks every row and cell of a worksheet, and for each string-typed cell writes a string entry
 * into a chart book. Entries are numbered from 1 in row-then-cell order, and the book is committed
 * after each one.
 */
using Aspose.Cells;

internal sealed class SheetStringExporter
{
	public SheetStringExporter()
	{
	}

	internal static void WriteStringCells(ChartBook book, Worksheet sheet)
	{
		_ = sheet.Cells;
		int count = 0;
		foreach (Row row in sheet.Cells.Rows)
		{
			foreach (Cell cell in row)
			{
				if (cell.Type == CellValueType.IsString)
				{
					count++;
					WriteStringCell(book, (string)cell.Value, count);
				}
			}
		}
	}

	internal static void WriteStringCell(ChartBook book, string text, int index)
	{
		ChildRecordSet value = ChartFactory.CreateStringEntry(StringTable.Get(-301278505), index, text);
		ChartBook.AddChild(book, StringTable.Get(-301278667), StringTable.Get(-301278667), value, -1);
		ChartBook.Commit(book);
	}
}
