/*
 * Collects per-sheet layout data for export: column widths in EMU over a column range, plus the
 * row items and drawing-object items that callers add. firstColumn, lastColumn and scales must be
 * set before BuildColumns runs, because the widths are computed from them. Hidden columns are left
 * out of both columns and columnMap. Dispose only drops references and leaves writer, formatting
 * and RenderContext set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class SheetLayoutCache : IDisposable
{
	internal CellRange2 RenderContext;

	[FieldFlag]
	private PptxWorkbookWriter writer;

	[FieldFlag]
	internal DrawingExporter formatting;

	internal TextWidthCalculator workbookView;

	[FieldFlag]
	internal Worksheet Sheet;

	/// <summary>
	/// scales[0] multiplies column pixel widths, and both entries start at 1.0.
	/// </summary>
	internal double[] scales;

	internal double extentX;

	internal double extentY;

	internal int firstColumn;

	internal int lastColumn;

	internal int firstRow;

	internal int lastRow;

	internal ArrayList columns;

	internal Hashtable columnMap;

	internal List<CellOverflowFitter> rowItems;

	internal List<ChartPlacement> objectItems;

	internal SheetLayoutCache(Worksheet sheet, PptxWorkbookWriter owner)
	{
		rowItems = new List<CellOverflowFitter>();
		objectItems = new List<ChartPlacement>();
		columns = new ArrayList();
		columnMap = new Hashtable();
		scales = new double[2] { 1.0, 1.0 };
		Sheet = sheet;
		workbookView = new TextWidthCalculator(sheet.Workbook);
		writer = owner;
	}

	public void Dispose()
	{
		rowItems = null;
		objectItems = null;
		columns = null;
		columnMap = null;
		scales = null;
		Sheet = null;
		workbookView = null;
	}

	/// <summary>
	/// The range is inclusive at both ends. columnMap uses Hashtable.Add, so calling this a second
	/// time without clearing throws on the repeated column keys.
	/// </summary>
	internal void BuildColumns()
	{
		for (int i = firstColumn; i <= lastColumn; i++)
		{
			RowHeight width = GetColumnWidth(i, Sheet);
			if (!width.beks)
			{
				columns.Add(width);
				columnMap.Add(i, width);
			}
		}
	}

	private RowHeight CreateColumnWidth(Column column, Worksheet sheet)
	{
		RowHeight width = new RowHeight();
		width.bekq = column.Index;
		double pixels = (double)sheet.Cells.cbmh.qjb(column.Index) * scales[0];
		width.bekr = UnitConverter3.PixelsToEmu(pixels);
		// A hidden column gets zero width and beks set, which makes BuildColumns skip it.
		if (column.IsHidden)
		{
			width.beks = true;
			width.bekr = 0;
		}
		return width;
	}

	private RowHeight CreateDefaultColumnWidth(int columnIndex, Worksheet sheet)
	{
		return new RowHeight
		{
			bekq = columnIndex,
			bekr = UnitConverter3.PixelsToEmu((double)sheet.Cells.StandardWidthPixels * scales[0])
		};
	}

	private RowHeight GetColumnWidth(int columnIndex, Worksheet sheet)
	{
		// A negative position means no Column object exists for the index, so the sheet's standard
		// width is used instead.
		int position = sheet.Cells.Columns.ccwf(columnIndex);
		if (position < 0)
		{
			return CreateDefaultColumnWidth(columnIndex, sheet);
		}
		Aspose.Cells.Column columnByIndex = sheet.Cells.Columns.GetColumnByIndex(position);
		return CreateColumnWidth(columnByIndex, sheet);
	}

	internal void AddObjectItem(ShapeAnchorInfo anchor, CellPainter painter)
	{
		ChartPlacement value = new ChartPlacement(anchor, painter);
		objectItems.Add(value);
	}

	internal void AddRowItem(CellOverflowFitter item)
	{
		// Items whose aven is exactly 0 are dropped, but only when the save options ask to ignore
		// hidden rows.
		if (!writer.saveOptions.IgnoreHiddenRows || !(item.aven == 0f))
		{
			rowItems.Add(item);
		}
	}
}
