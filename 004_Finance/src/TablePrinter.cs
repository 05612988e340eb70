/*
 * Prints a validation context's candidate worksheets to a file as a grid, one grid row per sheet
 * row. PrintToFile resets the sheet and row cursors. OnPrintPage runs per page, resumes from those
 * cursors, and when the next row would pass the bottom margin it saves where it stopped and
 * requests another page.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;

internal sealed class TablePrinter
{
	private DocumentSession session;

	private string fileName;

	private SheetCellFactory cellFactory;

	private ValidationContext context;

	private int sheetIndex;

	private int rowIndex;

	internal TablePrinter(ValidationContext A_0, string A_1)
	{
		context = A_0;
		session = A_0.taxonomy;
		fileName = A_1;
	}

	internal void PrintToFile()
	{
		PrintDocument printDocument = new PrintDocument();
		printDocument.PrintPage += OnPrintPage;
		printDocument.PrinterSettings.PrintToFile = true;
		printDocument.PrinterSettings.PrintFileName = fileName;
		sheetIndex = 0;
		rowIndex = 0;
		printDocument.Print();
	}

	private void OnPrintPage(object A_0, PrintPageEventArgs A_1)
	{
		// s counts sheets; top counts grid rows placed on this page, plus one gap row after each
		// sheet.
		int s = -1;
		int top = 0;
		foreach (Worksheet2 sheet in context.candidateItems)
		{
			s++;
			if (s < sheetIndex)
			{
				continue;
			}
			cellFactory = new SheetCellFactory(context, sheet);
			Worksheet table = sheet.CellTable();
			Graphics graphics = A_1.Graphics;
			Pen pen = new Pen(Color.Black, 1f);
			// Grid geometry in page units: left 70, top 50, cell 350 wide and 30 high. The first
			// row on a page is drawn at 50 + 30, each further row 30 lower.
			Font font = new Font(StringTable2.GetString(1901536185), 12f);
			int num = 70;
			int num2 = 50;
			int num3 = 350;
			int num4 = 30;
			// Only the sheet where the last page stopped resumes mid-way; later sheets start at
			// row 0.
			for (int i = (s == sheetIndex) ? rowIndex : 0; i < table.GetCells().Count; i++)
			{
				// The first row on a page is always drawn, so a tall row can't stall printing on
				// empty pages.
				if (top > 0 && num2 + (top + 2) * num4 > A_1.MarginBounds.Bottom)
				{
					sheetIndex = s;
					rowIndex = i;
					pen.Dispose();
					font.Dispose();
					A_1.HasMorePages = true;
					return;
				}
				SheetRow row = table.GetCells().GetEntry(i);
				RowCollector collector = cellFactory.CreateCell(row, row.GetRowIndex());
				for (int j = 0; j < row.GetCellCount(); j++)
				{
					Cell cell = row.GetCell(j);
					collector.AddRow(cell);
				}
				ArrayList arrayList = collector.GetFormattedEntries();
				// A single entry still draws two cells, the second empty, so every row is at least
				// two columns wide.
				for (int k = 0; k < ((arrayList.Count == 1) ? 2 : arrayList.Count); k++)
				{
					string text = (string)((k < arrayList.Count) ? arrayList[k] : string.Empty);
					int num5 = num + k * num3;
					int num6 = num2 + (top + 1) * num4;
					A_1.Graphics.DrawRectangle(pen, num5, num6, num3, num4);
					if (!string.IsNullOrEmpty(text))
					{
						A_1.Graphics.DrawString(text, font, Brushes.Black, num5 + 5, num6 + 5);
					}
				}
				top++;
			}
			top++;
			pen.Dispose();
			font.Dispose();
		}
	}
}
