/*
 * Inserts copies of one source worksheet, each placed right after the previous copy, so repeated
 * calls build a run after the source. A requested name already in use gets a counter added until
 * it is free.
 */
using Aspose.Cells;

internal sealed class SheetDuplicator
{
	internal Workbook Book;

	internal EntryCollection8 SourceOptions;

	internal int currentIndex;

	internal int sourceIndex;

	internal SheetDuplicator(Workbook c, int e)
	{
		Book = c;
		sourceIndex = e;
		currentIndex = e;
	}

	internal string CopySheet(int c, string e)
	{
		currentIndex++;
		Worksheet worksheet;
		if (e == null)
		{
			worksheet = Book.Worksheets.Insert(currentIndex, SheetType.Worksheet);
		}
		else if (Book.Worksheets[e] == null)
		{
			worksheet = Book.Worksheets.Insert(currentIndex, SheetType.Worksheet, e);
		}
		else
		{
			// The counter starts at 2 and rises until the name built from e, two table strings and
			// the counter is unused.
			int num = 2;
			string text = e + StringTable.Get(-300949417) + num + StringTable.Get(-300949427);
			while (Book.Worksheets[text] != null)
			{
				num++;
				text = e + StringTable.Get(-300949417) + num + StringTable.Get(-300949427);
			}
			worksheet = Book.Worksheets.Insert(currentIndex, SheetType.Worksheet, text);
		}
		// Inserts always land after sourceIndex, so the source's index stays valid across calls.
		Worksheet worksheet2 = Book.Worksheets[sourceIndex];
		worksheet.Copy(worksheet2);
		return worksheet.Name;
	}
}
