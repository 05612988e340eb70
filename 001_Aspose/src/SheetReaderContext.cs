/*
 * Decides which worksheets get a CellStreamReader fed by a LightCellsDataProvider, and whether
 * strings must be gathered. A sheet past lastSheetIndex, or one refused by StartSheet, gets null.
 * Creating a reader records whether that sheet's MemorySetting is nonzero, and RequiresGathering
 * combines that with forceGathering and the provider.
 */
using Aspose.Cells;
using System;

internal class SheetReaderContext
{
	internal readonly WorksheetRefRemapper workbookContext;

	[FieldFlag]
	internal readonly WorksheetCollection worksheets;

	[FieldFlag]
	internal readonly LightCellsDataProvider dataProvider;

	protected readonly int lastSheetIndex;

	private bool memoryPreferred;

	private bool forceGathering;

	internal SheetReaderContext(WorksheetRefRemapper remapper, LightCellsDataProvider provider)
	{
		workbookContext = remapper;
		worksheets = remapper.Workbook.Worksheets;
		dataProvider = provider;
		// With two or more sheets, the last one is excluded unless eyj.auxr(-1) holds. For
		// example, five sheets give a limit of 3, or 4 when it holds.
		if (worksheets.Count < 2)
		{
			lastSheetIndex = 0;
		}
		else if (!eyj.auxr(-1))
		{
			lastSheetIndex = worksheets.Count - 2;
		}
		else
		{
			lastSheetIndex = worksheets.Count - 1;
		}
	}

	internal virtual void ApplyStyle(Style style, int index)
	{
	}

	internal ISheetReader CreateSheetReader(Worksheet sheet)
	{
		int index = sheet.Index;
		if (index > lastSheetIndex || !dataProvider.StartSheet(index))
		{
			return null;
		}
		memoryPreferred = sheet.Cells.MemorySetting != 0;
		return new CellStreamReader(sheet, dataProvider, this);
	}

	internal bool GetForceGathering()
	{
		return forceGathering;
	}

	internal void SetForceGathering(bool value)
	{
		forceGathering = value;
	}

	internal bool RequiresGathering()
	{
		if (!memoryPreferred && !forceGathering)
		{
			return dataProvider.IsGatherString();
		}
		return true;
	}
}
